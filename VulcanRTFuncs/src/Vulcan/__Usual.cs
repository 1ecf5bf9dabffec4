using System;

namespace Vulcan
{
    /// <summary>
    /// Type codes of a USUAL value, as Functions.UsualType() returns them and TypeString() names them.
    /// </summary>
    public enum UsualType
    {
        NIL = 0,
        INT = 1,
        DATE = 2,
        FLOAT = 3,
        FIXED = 4,
        ARRAY = 5,
        OBJECT = 6,
        STRING = 7,
        LOGIC = 8,
        CODEBLOCK = 9,
        SYMBOL = 10,
        BYTE = 11,
        SHORTINT = 12,
        WORD = 13,
        DWORD = 14,
        REAL4 = 15,
        REAL8 = 16,
        PSZ = 17,
        PTR = 18,
        USUAL = 19,
        UNKNOWN = 20,
        BYREF = 21,
        INT64 = 22,
        UINT64 = 23,
    }

    /// <summary>The same codes as <see cref="UsualType"/>, under their PascalCase names.</summary>
    public enum __UsualType
    {
        String = 7,
        Symbol = 10,
    }

    /// <summary>
    /// The language's USUAL: a value that carries its own type. default(__Usual) is NIL.
    /// Integers are held as LONG (int) or INT64 (long), all floating values as FLOAT with their
    /// digits and decimals, so the only numeric codes a usual ever has are 1, 22 and 3.
    /// </summary>
    public partial struct __Usual : IComparable
    {
        /// <summary>The NIL value.</summary>
        public static readonly __Usual _NIL;

        private UsualType _type;
        // LONG, INT64, LOGIC (0/1), PTR and PSZ (address), DATE (ticks), FLOAT (bits of the double)
        private long _value;
        private int _digits;
        private int _decimals;
        // STRING, ARRAY, OBJECT, CODEBLOCK, SYMBOL (boxed)
        private object _ref;

        #region Constructors

        private __Usual(UsualType type, long value, object reference)
        {
            _type = type;
            _value = value;
            _digits = 0;
            _decimals = 0;
            _ref = reference;
        }

        private __Usual(__VOFloat f)
        {
            _type = UsualType.FLOAT;
            _value = BitConverter.DoubleToInt64Bits(f.Value);
            _digits = f.Digits;
            _decimals = f.Decimals;
            _ref = null;
        }

        private static __Usual FromInt64(long l)
        {
            return (l >= int.MinValue && l <= int.MaxValue)
                ? new __Usual(UsualType.INT, l, null)
                : new __Usual(UsualType.INT64, l, null);
        }

        private static __Usual FromDouble(double d)
        {
            return new __Usual(new __VOFloat(d, (int)Vulcan.Runtime.State.Decimals));
        }

        /// <summary>
        /// Wraps any value; the type code follows the value's runtime type. null gives NIL and a
        /// boxed usual is taken over as it is, not nested.
        /// </summary>
        public __Usual(object o)
        {
            this = Wrap(o);
        }

        /// <summary>
        /// Wraps a late-bound field, property or method result by its declared type: a null value
        /// keeps the declared type (STRING, ARRAY, CODEBLOCK, OBJECT; NIL for a declared OBJECT),
        /// and a pointer comes back as PTR.
        /// </summary>
        public __Usual(object value, Type declaredType)
        {
            if (value is System.Reflection.Pointer)
            {
                unsafe
                {
                    this = new __Usual(UsualType.PTR, (long)(IntPtr)System.Reflection.Pointer.Unbox(value), null);
                }
            }
            else if (value != null || declaredType == null || declaredType == typeof(object) || declaredType == typeof(__Usual))
            {
                this = Wrap(value);
            }
            else if (declaredType.IsPointer || declaredType == typeof(IntPtr))
                this = new __Usual(UsualType.PTR, 0, null);
            else if (declaredType == typeof(string))
                this = new __Usual(UsualType.STRING, 0, null);
            else if (declaredType == typeof(__Array))
                this = new __Usual(UsualType.ARRAY, 0, null);
            else if (typeof(Codeblock).IsAssignableFrom(declaredType))
                this = new __Usual(UsualType.CODEBLOCK, 0, null);
            else if (!declaredType.IsValueType)
                this = new __Usual(UsualType.OBJECT, 0, null);
            else
                this = _NIL;
        }

        /// <summary>
        /// Copies u. With lIsObject set, a NIL u becomes an OBJECT holding null (the empty OBJECT
        /// of EmptyUsual(6)).
        /// </summary>
        public __Usual(__Usual u, bool lIsObject)
        {
            this = u;
            if (lIsObject && u._type == UsualType.NIL)
                this = new __Usual(UsualType.OBJECT, 0, null);
        }

        private static __Usual Wrap(object o)
        {
            if (o == null)
                return _NIL;
            if (o is __Usual)
                return (__Usual)o;
            switch (Type.GetTypeCode(o.GetType()))
            {
                case TypeCode.Boolean: return new __Usual(UsualType.LOGIC, (bool)o ? 1 : 0, null);
                case TypeCode.Int32:
                    if (o is Enum) break;
                    return new __Usual(UsualType.INT, (int)o, null);
                case TypeCode.String: return new __Usual(UsualType.STRING, 0, o);
                case TypeCode.Double: return FromDouble((double)o);
                case TypeCode.Single: return FromDouble((float)o);
                case TypeCode.Char: return new __Usual(UsualType.INT, (char)o, null);
            }
            if (o is Enum)
                o = Convert.ChangeType(o, Enum.GetUnderlyingType(o.GetType()));
            switch (Type.GetTypeCode(o.GetType()))
            {
                case TypeCode.SByte: return new __Usual(UsualType.INT, (sbyte)o, null);
                case TypeCode.Byte: return new __Usual(UsualType.INT, (byte)o, null);
                case TypeCode.Int16: return new __Usual(UsualType.INT, (short)o, null);
                case TypeCode.UInt16: return new __Usual(UsualType.INT, (ushort)o, null);
                case TypeCode.Int32: return new __Usual(UsualType.INT, (int)o, null);
                case TypeCode.UInt32: return FromInt64((uint)o);
                case TypeCode.Int64: return new __Usual(UsualType.INT64, (long)o, null);
                case TypeCode.UInt64: return (ulong)o <= long.MaxValue ? new __Usual(UsualType.INT64, (long)(ulong)o, null) : FromDouble((ulong)o);
            }
            if (o is __VOFloat) return new __Usual((__VOFloat)o);
            if (o is __VODate) return new __Usual(UsualType.DATE, ((__VODate)o).Value.Ticks, null);
            if (o is __Array) return new __Usual(UsualType.ARRAY, 0, o);
            if (o is Codeblock) return new __Usual(UsualType.CODEBLOCK, 0, o);
            if (o is __Symbol) return new __Usual(UsualType.SYMBOL, 0, o);
            if (o is PszString) return new __Usual(UsualType.PSZ, (long)((PszString)o).Address, null);
            if (o is IntPtr) return new __Usual(UsualType.PTR, (long)(IntPtr)o, null);
            if (o is UIntPtr) return new __Usual(UsualType.PTR, (long)(ulong)(UIntPtr)o, null);
            if (o is __WinBool) return new __Usual(UsualType.LOGIC, (bool)(__WinBool)o ? 1 : 0, null);
            if (o is System.Reflection.Pointer) return new __Usual(o, o.GetType());
            return new __Usual(UsualType.OBJECT, 0, o);
        }

        /// <summary>A PSZ-typed usual, also for the null pointer.</summary>
        public static __Usual Psz2Usual(PszString p)
        {
            return new __Usual(UsualType.PSZ, (long)p.Address, null);
        }

        /// <summary>
        /// Wraps an object like the (object) constructor. An ordinary method, so that direct calls
        /// __Usual.op_Implicit(x) compile.
        /// </summary>
        public static __Usual op_Implicit(object o)
        {
            return Wrap(o);
        }

        #endregion

        #region Type tests

        public UsualType UsualType { get { return _type; } }
        public bool IsNil { get { return _type == UsualType.NIL; } }
        public bool IsNumeric { get { return _type == UsualType.INT || _type == UsualType.INT64 || _type == UsualType.FLOAT; } }
        public bool IsInteger { get { return _type == UsualType.INT || _type == UsualType.INT64; } }
        public bool IsLong { get { return _type == UsualType.INT; } }
        public bool IsInt64 { get { return _type == UsualType.INT64; } }
        public bool IsFloat { get { return _type == UsualType.FLOAT; } }
        public bool IsString { get { return _type == UsualType.STRING; } }
        public bool IsDate { get { return _type == UsualType.DATE; } }
        public bool IsLogic { get { return _type == UsualType.LOGIC; } }
        public bool IsCodeBlock { get { return _type == UsualType.CODEBLOCK; } }
        public bool IsSymbol { get { return _type == UsualType.SYMBOL; } }
        public bool IsArray { get { return _type == UsualType.ARRAY; } }
        public bool IsObject { get { return _type == UsualType.OBJECT; } }
        public bool IsPtr { get { return _type == UsualType.PTR; } }
        /// <summary>
        /// Always false: a by-reference argument travels as a PTR usual pointing at the __Usual
        /// (VulcanRTFuncs.cs), and nothing in this runtime makes a by-reference usual.
        /// </summary>
        public bool IsByRef { get { return false; } }

        /// <summary>Empty(): NIL, 0, a blank string, false, the empty date, an empty array, null references.</summary>
        public bool IsEmpty
        {
            get
            {
                switch (_type)
                {
                    case UsualType.NIL: return true;
                    case UsualType.INT:
                    case UsualType.INT64:
                    case UsualType.LOGIC:
                    case UsualType.PTR: return _value == 0;
                    case UsualType.FLOAT: return DoubleValue == 0.0;
                    case UsualType.DATE: return Date.IsEmpty;
                    case UsualType.STRING:
                        foreach (char c in (string)_ref ?? "")
                            if (c != ' ' && c != '\t' && c != '\r' && c != '\n')
                                return false;
                        return true;
                    case UsualType.ARRAY: return _ref == null || ((__Array)_ref).Count == 0;
                    case UsualType.SYMBOL: return ((__Symbol)_ref).IsEmpty;
                    case UsualType.PSZ: return Psz.IsEmpty;
                    default: return _ref == null;
                }
            }
        }

        /// <summary>The .NET type of the value; null for NIL.</summary>
        public Type SystemType
        {
            get
            {
                switch (_type)
                {
                    case UsualType.NIL: return null;
                    case UsualType.INT: return typeof(int);
                    case UsualType.INT64: return typeof(long);
                    case UsualType.FLOAT: return typeof(__VOFloat);
                    case UsualType.DATE: return typeof(__VODate);
                    case UsualType.LOGIC: return typeof(bool);
                    case UsualType.STRING: return typeof(string);
                    case UsualType.ARRAY: return typeof(__Array);
                    case UsualType.SYMBOL: return typeof(__Symbol);
                    case UsualType.PSZ: return typeof(PszString);
                    case UsualType.PTR: return typeof(IntPtr);
                    case UsualType.CODEBLOCK: return _ref != null ? _ref.GetType() : typeof(Codeblock);
                    default: return _ref != null ? _ref.GetType() : typeof(object);
                }
            }
        }

        /// <summary>The one-letter type of ValType().</summary>
        public string ValType
        {
            get
            {
                switch (_type)
                {
                    case UsualType.NIL: return "U";
                    case UsualType.INT:
                    case UsualType.INT64:
                    case UsualType.FLOAT: return "N";
                    case UsualType.DATE: return "D";
                    case UsualType.LOGIC: return "L";
                    case UsualType.STRING:
                    case UsualType.PSZ: return "C";
                    case UsualType.ARRAY: return "A";
                    case UsualType.CODEBLOCK: return "B";
                    case UsualType.SYMBOL: return "#";
                    case UsualType.PTR: return "-";
                    default: return "O";
                }
            }
        }

        /// <summary>The type name of TypeString(), as in the error argument listing.</summary>
        public string TypeString { get { return VulcanRTFuncs.Functions.TypeString((uint)_type); } }

        /// <summary>A copy of the value (arrays are copied by CloneArray itself).</summary>
        public __Usual Clone()
        {
            return this;
        }

        #endregion

        #region Raw access

        private double DoubleValue { get { return BitConverter.Int64BitsToDouble(_value); } }
        private __VOFloat Float { get { return new __VOFloat(DoubleValue, _digits, _decimals); } }
        private __VODate Date { get { return new __VODate(new DateTime(_value)); } }
        private PszString Psz { get { return new PszString((IntPtr)_value); } }
        private bool IsText { get { return _type == UsualType.STRING || _type == UsualType.PSZ; } }
        private string Text { get { return _type == UsualType.PSZ ? Psz.ToString() : ((string)_ref ?? ""); } }

        /// <summary>
        /// The raw value: null for NIL, int, long, __VOFloat, __VODate, bool, string, __Array,
        /// Codeblock, __Symbol, PszString, IntPtr or the wrapped object.
        /// </summary>
        public static object ToObject(__Usual u)
        {
            switch (u._type)
            {
                case UsualType.NIL: return null;
                case UsualType.INT: return (int)u._value;
                case UsualType.INT64: return u._value;
                case UsualType.FLOAT: return u.Float;
                case UsualType.DATE: return u.Date;
                case UsualType.LOGIC: return u._value != 0;
                case UsualType.PSZ: return u.Psz;
                case UsualType.PTR: return (IntPtr)u._value;
                default: return u._ref;
            }
        }

        #endregion

        #region Object overrides

        public override string ToString()
        {
            switch (_type)
            {
                case UsualType.NIL: return "NIL";
                case UsualType.INT:
                case UsualType.INT64: return _value.ToString();
                case UsualType.FLOAT: return Float.ToString();
                case UsualType.DATE: return Date.ToString();
                case UsualType.LOGIC: return _value != 0 ? ".T." : ".F.";
                case UsualType.STRING:
                case UsualType.PSZ: return Text;
                case UsualType.PTR: return "0x" + _value.ToString("X8");
                case UsualType.ARRAY: return _ref != null ? _ref.ToString() : "NULL_ARRAY";
                case UsualType.CODEBLOCK: return _ref != null ? _ref.ToString() : "NULL_CODEBLOCK";
                case UsualType.SYMBOL: return _ref.ToString();
                default: return _ref != null ? _ref.ToString() : "NULL_OBJECT";
            }
        }

        /// <summary>Exact equality (==) with another usual; false for anything else.</summary>
        public override bool Equals(object obj)
        {
            return obj is __Usual && ExactEquals(this, (__Usual)obj);
        }

        public override int GetHashCode()
        {
            switch (_type)
            {
                case UsualType.NIL: return 0;
                case UsualType.FLOAT: return DoubleValue.GetHashCode();
                case UsualType.INT:
                case UsualType.INT64: return ((double)_value).GetHashCode();
                case UsualType.STRING:
                case UsualType.PSZ: return Text.GetHashCode();
                case UsualType.DATE:
                case UsualType.LOGIC:
                case UsualType.PTR: return _value.GetHashCode();
                default: return _ref != null ? _ref.GetHashCode() : (int)_type;
            }
        }

        /// <summary>
        /// Default sort order (ASort without a block): values of the same kind by value, strings
        /// through the runtime's string comparison; different kinds by type code.
        /// </summary>
        public int CompareTo(object obj)
        {
            __Usual r = Wrap(obj);
            int cmp;
            if (TryCompare(this, r, out cmp))
            {
                if (cmp == 0 && IsText && r.IsText)
                    cmp = Text.Length.CompareTo(r.Text.Length);
                return cmp;
            }
            if (ExactEquals(this, r))
                return 0;
            return ((int)_type).CompareTo((int)r._type);
        }

        #endregion

        #region Conversions into __Usual

        public static implicit operator __Usual(bool b) { return new __Usual(UsualType.LOGIC, b ? 1 : 0, null); }
        public static implicit operator __Usual(ushort n) { return new __Usual(UsualType.INT, n, null); }
        public static implicit operator __Usual(int n) { return new __Usual(UsualType.INT, n, null); }
        /// <summary>LONG while the value fits, otherwise INT64.</summary>
        public static implicit operator __Usual(uint n) { return FromInt64(n); }
        public static implicit operator __Usual(long n) { return new __Usual(UsualType.INT64, n, null); }
        /// <summary>FLOAT with SET DECIMALS decimals, like the __VOFloat conversion.</summary>
        public static implicit operator __Usual(double n) { return FromDouble(n); }
        public static implicit operator __Usual(__VOFloat f) { return new __Usual(f); }
        public static implicit operator __Usual(__VODate d) { return new __Usual(UsualType.DATE, d.Value.Ticks, null); }
        public static implicit operator __Usual(string s) { return new __Usual(UsualType.STRING, 0, s); }
        /// <summary>ARRAY, also for a null array.</summary>
        public static implicit operator __Usual(__Array a) { return new __Usual(UsualType.ARRAY, 0, a); }
        public static implicit operator __Usual(Codeblock cb) { return cb == null ? _NIL : new __Usual(UsualType.CODEBLOCK, 0, cb); }
        public static implicit operator __Usual(__Symbol s) { return new __Usual(UsualType.SYMBOL, 0, s); }
        public static implicit operator __Usual(PszString p) { return Psz2Usual(p); }
        public static implicit operator __Usual(VObject o) { return Wrap(o); }
        public static implicit operator __Usual(Exception e) { return Wrap(e); }
        public static implicit operator __Usual(object[] a) { return Wrap(a); }

        #endregion

        #region Conversions out of __Usual

        private Error ConversionError(string typeName, Type type)
        {
            return Error.UsualConversionError(typeName, type, this);
        }

        /// <summary>Integer value of a LONG, INT64, FLOAT (through __VOFloat's rules), PTR or PSZ; NIL gives 0.</summary>
        private long ToInt64Value(string typeName, Type type)
        {
            switch (_type)
            {
                case UsualType.NIL: return 0;
                case UsualType.INT:
                case UsualType.INT64:
                case UsualType.PTR:
                case UsualType.PSZ: return _value;
                case UsualType.FLOAT: return (long)Float;
            }
            throw ConversionError(typeName, type);
        }

        private double ToDoubleValue(string typeName, Type type)
        {
            switch (_type)
            {
                case UsualType.NIL: return 0.0;
                case UsualType.INT:
                case UsualType.INT64: return _value;
                case UsualType.FLOAT: return DoubleValue;
            }
            throw ConversionError(typeName, type);
        }

        public static explicit operator int(__Usual u) { return unchecked((int)u.ToInt64Value("LONG", typeof(int))); }
        public static explicit operator uint(__Usual u) { return unchecked((uint)u.ToInt64Value("DWORD", typeof(uint))); }
        public static explicit operator short(__Usual u) { return unchecked((short)u.ToInt64Value("SHORTINT", typeof(short))); }
        public static explicit operator ushort(__Usual u) { return unchecked((ushort)u.ToInt64Value("WORD", typeof(ushort))); }
        public static explicit operator long(__Usual u) { return u.ToInt64Value("INT64", typeof(long)); }
        public static explicit operator double(__Usual u) { return u.ToDoubleValue("REAL8", typeof(double)); }

        /// <summary>A FLOAT keeps its digits and decimals; integers give 0 decimals.</summary>
        public static explicit operator __VOFloat(__Usual u)
        {
            if (u._type == UsualType.FLOAT)
                return u.Float;
            return new __VOFloat(u.ToDoubleValue("FLOAT", typeof(__VOFloat)), 0);
        }

        public static explicit operator __VODate(__Usual u)
        {
            if (u._type == UsualType.DATE)
                return u.Date;
            if (u._type == UsualType.NIL)
                return new __VODate(DateTime.MinValue);
            throw u.ConversionError("DATE", typeof(__VODate));
        }

        /// <summary>STRING, PSZ or SYMBOL text; NIL gives "".</summary>
        public static implicit operator string(__Usual u)
        {
            switch (u._type)
            {
                case UsualType.STRING: return (string)u._ref;
                case UsualType.PSZ: return u.Text;
                case UsualType.SYMBOL: return u._ref.ToString();
                case UsualType.NIL: return "";
            }
            throw u.ConversionError("STRING", typeof(string));
        }

        /// <summary>LOGIC; NIL gives false.</summary>
        public static implicit operator bool(__Usual u)
        {
            if (u._type == UsualType.LOGIC)
                return u._value != 0;
            if (u._type == UsualType.NIL)
                return false;
            throw u.ConversionError("LOGIC", typeof(bool));
        }

        /// <summary>ARRAY (possibly null); NIL gives null.</summary>
        public static explicit operator __Array(__Usual u)
        {
            if (u._type == UsualType.ARRAY || u._type == UsualType.NIL)
                return (__Array)u._ref;
            throw u.ConversionError("ARRAY", typeof(__Array));
        }

        public static explicit operator Codeblock(__Usual u)
        {
            if (u._type == UsualType.CODEBLOCK || u._type == UsualType.NIL)
                return (Codeblock)u._ref;
            throw u.ConversionError("CODEBLOCK", typeof(Codeblock));
        }

        /// <summary>SYMBOL; a STRING or PSZ gives its upper-cased symbol; NIL the empty symbol.</summary>
        public static explicit operator __Symbol(__Usual u)
        {
            switch (u._type)
            {
                case UsualType.SYMBOL: return (__Symbol)u._ref;
                case UsualType.STRING:
                case UsualType.PSZ: return new __Symbol(u.Text, true);
                case UsualType.NIL: return default(__Symbol);
            }
            throw u.ConversionError("SYMBOL", typeof(__Symbol));
        }

        /// <summary>PSZ or PTR as is; a STRING is copied into a new PSZ (owned by the caller); NIL gives the null PSZ.</summary>
        public static explicit operator PszString(__Usual u)
        {
            switch (u._type)
            {
                case UsualType.PSZ:
                case UsualType.PTR:
                case UsualType.NIL: return u.Psz;
                case UsualType.STRING: return new PszString((string)u._ref);
            }
            throw u.ConversionError("PSZ", typeof(PszString));
        }

        /// <summary>PTR or PSZ address, or an integer taken as an address; NIL gives IntPtr.Zero.</summary>
        public static explicit operator IntPtr(__Usual u)
        {
            switch (u._type)
            {
                case UsualType.PTR:
                case UsualType.PSZ:
                case UsualType.INT:
                case UsualType.INT64:
                case UsualType.NIL: return (IntPtr)u._value;
            }
            throw u.ConversionError("PTR", typeof(IntPtr));
        }

        public static unsafe explicit operator void*(__Usual u)
        {
            return (void*)(IntPtr)u;
        }

        #endregion
    }
}
