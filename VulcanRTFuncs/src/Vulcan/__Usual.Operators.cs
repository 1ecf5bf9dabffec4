using System;

namespace Vulcan
{
    public partial struct __Usual
    {
        // Generic error code of a division by zero (VO's EG_ZERODIV).
        private const uint EG_ZERODIV = 5;

        #region Errors

        private static Error BinaryError(string op, bool leftOperand, __Usual l, __Usual r)
        {
            return Error.UsualBinaryOpError(op, leftOperand, SR.GetString(SR.UsualBinaryOpErr), l, r);
        }

        private static Error ZeroDivError(string op, __Usual l, __Usual r)
        {
            Error e = Error.UsualBinaryOpError(op, false, SR.GetString(SR.ArgCannotBeZero), l, r);
            e.GenCode = EG_ZERODIV;
            return e;
        }

        #endregion

        #region Arithmetic

        /// <summary>
        /// Both operands numeric. Any FLOAT gives a FLOAT through __VOFloat's operators; integers
        /// stay integers (INT64 when an operand is INT64 or the result leaves the int range, FLOAT
        /// past the long range). An inexact integer division gives a FLOAT.
        /// </summary>
        private static __Usual Arith(char op, __Usual l, __Usual r)
        {
            if ((op == '/' || op == '%') && (r.IsFloat ? r.DoubleValue == 0.0 : r._value == 0))
                throw ZeroDivError(op.ToString(), l, r);
            if (l.IsFloat || r.IsFloat)
            {
                __VOFloat a = (__VOFloat)l, b = (__VOFloat)r;
                switch (op)
                {
                    case '+': return a + b;
                    case '-': return a - b;
                    case '*': return a * b;
                    case '/': return a / b;
                    default: return a % b;
                }
            }
            long x = l._value, y = r._value;
            bool wide = l.IsInt64 || r.IsInt64;
            long result;
            try
            {
                checked
                {
                    switch (op)
                    {
                        case '+': result = x + y; break;
                        case '-': result = x - y; break;
                        case '*': result = x * y; break;
                        case '/':
                            if (x % y != 0)
                                return FromDouble((double)x / y);
                            result = x / y;
                            break;
                        default: result = y == -1 ? 0 : x % y; break;
                    }
                }
            }
            catch (OverflowException)
            {
                double dx = x, dy = y;
                switch (op)
                {
                    case '+': return FromDouble(dx + dy);
                    case '-': return FromDouble(dx - dy);
                    case '*': return FromDouble(dx * dy);
                    default: return FromDouble(dx / dy);
                }
            }
            return wide ? new __Usual(UsualType.INT64, result, null) : FromInt64(result);
        }

        private static long Days(__Usual n)
        {
            return n.IsFloat ? (long)n.DoubleValue : n._value;
        }

        /// <summary>Numbers add, strings (and PSZ) concatenate, a date plus a number of days is a date.</summary>
        public static __Usual operator +(__Usual l, __Usual r)
        {
            if (l.IsNumeric)
            {
                if (r.IsNumeric)
                    return Arith('+', l, r);
                if (r.IsDate)
                    return r.Date.Add(Days(l));
            }
            else if (l.IsText)
            {
                if (r.IsText)
                    return l.Text + r.Text;
            }
            else if (l.IsDate)
            {
                if (r.IsNumeric)
                    return r.IsFloat ? l.Date.Add(r.DoubleValue) : l.Date.Add(r._value);
            }
            else
                throw BinaryError("+", true, l, r);
            throw BinaryError("+", false, l, r);
        }

        /// <summary>
        /// Numbers subtract; date - number is a date and date - date the number of days between;
        /// string - string concatenates with the trailing blanks of the left moved to the end.
        /// </summary>
        public static __Usual operator -(__Usual l, __Usual r)
        {
            if (l.IsNumeric)
            {
                if (r.IsNumeric)
                    return Arith('-', l, r);
            }
            else if (l.IsText)
            {
                if (r.IsText)
                {
                    string ls = l.Text, rs = r.Text;
                    return (ls.TrimEnd(' ') + rs).PadRight(ls.Length + rs.Length);
                }
            }
            else if (l.IsDate)
            {
                if (r.IsNumeric)
                    return r.IsFloat ? l.Date.Subtract(r.DoubleValue) : l.Date.Subtract(r._value);
                if (r.IsDate)
                    return l.Date - r.Date;
            }
            else
                throw BinaryError("-", true, l, r);
            throw BinaryError("-", false, l, r);
        }

        private static __Usual NumericOnly(char op, __Usual l, __Usual r)
        {
            if (!l.IsNumeric)
                throw BinaryError(op.ToString(), true, l, r);
            if (!r.IsNumeric)
                throw BinaryError(op.ToString(), false, l, r);
            return Arith(op, l, r);
        }

        public static __Usual operator *(__Usual l, __Usual r) { return NumericOnly('*', l, r); }

        /// <summary>Integer / integer is an integer when exact (300 / 256 is not: 1.171875), otherwise a FLOAT.</summary>
        public static __Usual operator /(__Usual l, __Usual r) { return NumericOnly('/', l, r); }

        /// <summary>Remainder with C#'s sign rule (the sign of the left operand).</summary>
        public static __Usual operator %(__Usual l, __Usual r) { return NumericOnly('%', l, r); }

        public static __Usual operator -(__Usual u)
        {
            switch (u._type)
            {
                case UsualType.INT:
                case UsualType.INT64:
                    return Arith('-', 0, u);
                case UsualType.FLOAT:
                    return -u.Float;
            }
            throw Error.UsualUnaryOpError("-", u);
        }

        public static __Usual operator --(__Usual u)
        {
            if (u.IsNumeric)
                return Arith('-', u, 1);
            if (u.IsDate)
                return u.Date.Subtract(1);
            throw Error.UsualUnaryOpError("--", u);
        }

        /// <summary>Negation of a LOGIC; NIL counts as false, as in the conversion to bool.</summary>
        public static bool operator !(__Usual u)
        {
            if (u._type == UsualType.LOGIC || u._type == UsualType.NIL)
                return u._value == 0;
            throw Error.UsualUnaryOpError("!", u);
        }

        #endregion

        #region Equality

        /// <summary>
        /// Exact equality (==). Never throws: values of kinds that cannot be compared are unequal,
        /// NIL equals only NIL. Strings compare ordinally including trailing blanks.
        /// </summary>
        private static bool ExactEquals(__Usual l, __Usual r)
        {
            if (l._type == UsualType.NIL || r._type == UsualType.NIL)
                return l._type == r._type;
            if (l.IsNumeric && r.IsNumeric)
            {
                if (l.IsFloat || r.IsFloat)
                    return (__VOFloat)l == (__VOFloat)r;
                return l._value == r._value;
            }
            if (l.IsText && r.IsText)
                return string.Equals(l.Text, r.Text, StringComparison.Ordinal);
            if (l._type == UsualType.SYMBOL && r._type == UsualType.STRING)
                return ((__Symbol)l._ref).Equals((string)r._ref);
            if (l._type == UsualType.STRING && r._type == UsualType.SYMBOL)
                return ((__Symbol)r._ref).Equals((string)l._ref);
            if (l._type != r._type)
                return false;
            switch (l._type)
            {
                case UsualType.DATE:
                case UsualType.LOGIC:
                case UsualType.PTR:
                    return l._value == r._value;
                default:
                    return object.Equals(l._ref, r._ref);
            }
        }

        public static bool operator ==(__Usual l, __Usual r) { return ExactEquals(l, r); }
        public static bool operator !=(__Usual l, __Usual r) { return !ExactEquals(l, r); }

        /// <summary>
        /// The language's inexact "=". Strings: with SET EXACT off, equal when the right side is a
        /// prefix of the left (an empty right side equals everything); with SET EXACT on, equal
        /// when they match apart from trailing blanks. Everything else as ==, so it never throws.
        /// </summary>
        public static bool __InexactEquals(__Usual l, __Usual r)
        {
            if (l.IsText && r.IsText)
            {
                string ls = l.Text, rs = r.Text;
                if (Vulcan.Runtime.State.Exact)
                    return string.Equals(ls.TrimEnd(' '), rs.TrimEnd(' '), StringComparison.Ordinal);
                return rs.Length == 0 || ls.StartsWith(rs, StringComparison.Ordinal);
            }
            return ExactEquals(l, r);
        }

        public static bool __InexactNotEquals(__Usual l, __Usual r)
        {
            return !__InexactEquals(l, r);
        }

        #endregion

        #region Ordering

        /// <summary>
        /// Compares numbers (floats with SetFloatDelta's tolerance), strings (through
        /// Functions.__StringCompare, so SET EXACT applies), symbols, dates and logics
        /// (false before true). False when the two cannot be ordered.
        /// </summary>
        private static bool TryCompare(__Usual l, __Usual r, out int result)
        {
            result = 0;
            if (l.IsNumeric && r.IsNumeric)
            {
                if (l.IsFloat || r.IsFloat)
                {
                    __VOFloat a = (__VOFloat)l, b = (__VOFloat)r;
                    result = a == b ? 0 : a < b ? -1 : 1;
                }
                else
                    result = l._value.CompareTo(r._value);
                return true;
            }
            if ((l.IsText || l._type == UsualType.SYMBOL) && (r.IsText || r._type == UsualType.SYMBOL))
            {
                result = VulcanRTFuncs.Functions.__StringCompare((string)l, (string)r);
                return true;
            }
            if (l._type == r._type && (l._type == UsualType.DATE || l._type == UsualType.LOGIC))
            {
                result = l._value.CompareTo(r._value);
                return true;
            }
            return false;
        }

        private static int Compare(string op, __Usual l, __Usual r)
        {
            int result;
            if (!TryCompare(l, r, out result))
            {
                bool leftBad = !(l.IsNumeric || l.IsText || l.IsSymbol || l.IsDate || l.IsLogic);
                throw BinaryError(op, leftBad, l, r);
            }
            return result;
        }

        public static bool operator <(__Usual l, __Usual r) { return Compare("<", l, r) < 0; }
        public static bool operator >(__Usual l, __Usual r) { return Compare(">", l, r) > 0; }
        public static bool operator <=(__Usual l, __Usual r) { return Compare("<=", l, r) <= 0; }
        public static bool operator >=(__Usual l, __Usual r) { return Compare(">=", l, r) >= 0; }

        #endregion
    }
}
