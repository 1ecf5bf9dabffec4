/*
 * Stores a logical value as an int that is 0 or 1, giving a boolean with the 32-bit layout of a
 * Windows BOOL. It converts implicitly to and from bool and __Usual. It provides ==, != and !,
 * plus op_LogicalAnd and op_LogicalOr methods that take either two __WinBool values or one mixed
 * with a bool. A default instance has m_value 0 and reads as false.
 */
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace Vulcan
{
    /// <include file="ClassLibrary/WinBoolClass/WinBool.xml" path="Members/WinBool/*" />
    [DebuggerDisplay("{ToString(),nq}", Type = "LOGIC")]
    public struct __WinBool 
    {
        #region FIELDS

        /// <summary>
        /// Only the constructor writes this field, and it stores only 0 or 1, so the == 1 tests in
        /// the operators and the == 0 test in ! stay consistent.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_value;

        #endregion

        #region CONSTRUCTORS

        /// <include file="ClassLibrary/WinBoolClass/WinBool.xml" path="docs/WinBool/ctor[@name='op_Equality'][1]/*" />
        public __WinBool(bool lValue)
        {
            this.m_value = (!lValue) ? 0 : 1;
        }


        #endregion

        #region OPERATORS

        /// <include file="ClassLibrary/WinBoolClass/WinBool.xml" path="docs/WinBool/op/not/*" />
        public static bool operator !(__WinBool op) {return op.m_value == 0;}
        /// <include file="ClassLibrary/WinBoolClass/WinBool.xml" path="docs/WinBool/or/func[@name='op_LogicalOr'][1]/*" />

        [SpecialName]
        public static bool op_LogicalOr(__WinBool lhs, __WinBool rhs)
        {
            // Both operands are already evaluated as call arguments, so their expressions are not
            // short-circuited; only the results are combined.
            return ((lhs.m_value == 1) || (rhs.m_value == 1));
        }
        /// <include file="ClassLibrary/WinBoolClass/WinBool.xml" path="docs/WinBool/or/func[@name='op_LogicalOr'][2]/*" />
        [SpecialName]
        public static bool op_LogicalOr(bool lhs, __WinBool rhs)
        {
            return (lhs || (rhs.m_value == 1));
        }




        /// <include file="ClassLibrary/WinBoolClass/WinBool.xml" path="docs/WinBool/or/func[@name='op_LogicalOr'][3]/*" />
        [SpecialName]
        public static bool op_LogicalOr(__WinBool lhs, bool rhs)
        {
            return (lhs.m_value== 1) ? true : rhs;
        }
        /// <include file="ClassLibrary/WinBoolClass/WinBool.xml" path="docs/WinBool/ToString[not(@name='Equals')]/*" />
        public override string ToString()
        {
            // Prints .T. for true and .F. for false rather than True or False.
            return (this.m_value == 0) ? ".F." : ".T.";
        }





        /// <include file="ClassLibrary/WinBoolClass/WinBool.xml" path="docs/WinBool/and/func[@name='op_LogicalAnd'][1]/*" />

        [SpecialName]
        public static bool op_LogicalAnd(__WinBool lhs, __WinBool rhs)
        {
            return ((lhs.m_value == 1) && (rhs.m_value == 1));
        }
        /// <include file="ClassLibrary/WinBoolClass/WinBool.xml" path="docs/WinBool/and/func[@name='op_LogicalAnd'][2]/*" />

        [SpecialName]
        public static bool op_LogicalAnd(bool lhs, __WinBool rhs)
        {
            return (lhs && (rhs.m_value == 1)); 
        }


        /// <include file="ClassLibrary/WinBoolClass/WinBool.xml" path="docs/WinBool/and/func[@name='op_LogicalAnd'][3]/*" />
        [SpecialName]
        public static bool op_LogicalAnd(__WinBool lhs, bool rhs)
        {
            return (lhs.m_value != 1) ? false : rhs;
        }

        /// <include file="ClassLibrary/WinBoolClass/WinBool.xml" path="docs/WinBool/Compare/func[@name='op_Equality'][1]/*" />
        public static bool operator ==(__WinBool lhs, __WinBool rhs)
        {
            // Compares truth values, so any two instances built from the same bool are equal.
            return ((lhs.m_value == 1) == (rhs.m_value == 1));
        }
        /// <include file="ClassLibrary/WinBoolClass/WinBool.xml" path="docs/WinBool/Compare/func[@name='op_Equality'][2]/*" />
        public static bool operator ==(__WinBool lhs, bool rhs)
        {
            // The mixed forms let a __WinBool be compared directly with a bool: new
            // __WinBool(true) == true gives true.
            return ((lhs.m_value == 1) == (rhs));
        }
        /// <include file="ClassLibrary/WinBoolClass/WinBool.xml" path="docs/WinBool/Compare/func[@name='op_Equality'][3]/*" />
        public static bool operator ==(bool lhs, __WinBool rhs)
        {
           return (lhs == (rhs.m_value == 1));
        }



        /// <include file="ClassLibrary/WinBoolClass/WinBool.xml" path="docs/WinBool/Compare/func[@name='op_Inequality'][1]/*" />
        public static bool operator !=(__WinBool lhs, __WinBool rhs)
        {
            return !((lhs.m_value == 1) == (rhs.m_value == 1));
        }

        /// <include file="ClassLibrary/WinBoolClass/WinBool.xml" path="docs/WinBool/Compare/func[@name='op_Inequality'][2]/*" />
        public static bool operator !=(__WinBool lhs, bool rhs)
        {
            return !((lhs.m_value == 1) == (rhs));
        }
        /// <include file="ClassLibrary/WinBoolClass/WinBool.xml" path="docs/WinBool/Compare/func[@name='op_Inequality'][3]/*" />
        public static bool operator !=(bool lhs, __WinBool rhs)
        {
            return !(lhs == (rhs.m_value == 1));
        }
        #endregion
        
		#region FUNCTIONS
        /// <include file="ClassLibrary/WinBoolClass/WinBool.xml" path="docs/WinBool/Equals/*" />
        public override bool Equals(object o)
        {
            // Only a boxed bool can be equal, so calling Equals with a boxed __WinBool holding the
            // same value returns false even though == returns true.
            return ((o == null) || (o.GetType() != typeof(bool))) ? false :
                     ((bool)o == (this.m_value == 1));
        }

        /// <include file="ClassLibrary/WinBoolClass/WinBool.xml" path="docs/WinBool/GetHashCode/*" />
        public override int GetHashCode()
        {
            // Yields 0 for false and 1 for true, since an int's hash is its value.
            return this.m_value.GetHashCode();
        }

        public static implicit operator __WinBool(__Usual uValue)
        {
            // Relies on __Usual's conversion to bool for the value; the constructor then
            // normalizes it to 0 or 1.
            return new __WinBool((bool)uValue);
        }

        public static implicit operator __WinBool(bool lValue)
        {
            return new __WinBool(lValue);
        }

        public static implicit operator bool(__WinBool sb)
        {
            return sb.m_value == 1;
        }

        public static implicit operator __Usual(__WinBool sb)
        {
            // Produces a __Usual holding a plain bool, so the __WinBool type is not kept inside
            // it.
            return (__Usual)(sb.m_value == 1);
        }
        #endregion

    }
} // Vulcan
