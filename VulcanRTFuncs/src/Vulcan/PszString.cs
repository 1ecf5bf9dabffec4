/*
 * Wraps a raw pointer to a zero-terminated byte buffer so it can be treated both as an address and
 * as a string. Building one from a string allocates unmanaged memory through String2Mem, and Free
 * returns that memory through MemFree. The pointer and integer conversions only reinterpret the
 * address and allocate nothing. Length and IsEmpty scan the bytes up to the terminating zero, and
 * ToString converts that many bytes back to a managed string. Concatenation operators that return
 * a PszString allocate a new buffer from the combined text.
 */
using System;
using System.Diagnostics;
using System.Security;

namespace Vulcan
{
    /// <include file="ClassLibrary/pszclass/pszstructure.xml" path="docs/Pointer/pszstructure/*" />
    /// <include file="ClassLibrary/pszclass/pszstructure.xml" path="docs/Pointer/pszstructure/struct/*" />
    [DebuggerDisplay("{DebuggerString(),nq}", Type = "PSZ")]
    public partial struct PszString
    {
        #region FIELDS

        /// <include file="ClassLibrary/pszclass/pszstructure.xml" path="docs/Pointer/pszstructure/psz/field/*" />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private unsafe byte* m_value;

        #endregion

        #region METHODS

        public static bool operator >(PszString lhs, PszString rhs)
        {
            return lhs.GreaterThan(rhs);
        }

        /// <summary>
        /// Releases the buffer and clears the pointer, but only in this copy of the struct; other
        /// copies still hold the old address.
        /// </summary>
        public unsafe void Free()
        {
            if (m_value != null)
            {
                VulcanRTFuncs.Functions.MemFree(m_value);
                m_value = null;
            }

            return;
        }

        public static unsafe implicit operator PszString(void* p)
        {
            return new PszString((IntPtr)p);
        }
        public static unsafe implicit operator PszString(byte* p)
        {
            return new PszString((IntPtr)p);
        }
        public static unsafe implicit operator PszString(sbyte* p)
        {
            return new PszString((IntPtr)p);
        }
        public static implicit operator PszString(IntPtr p)
        {
            return new PszString(p);
        }
        public static implicit operator PszString(int i)
        {
            // The integer conversions treat the number as an address, so 0 yields a null
            // PszString.
            return new PszString((IntPtr)i);
        }
        public static unsafe implicit operator PszString(uint d)
        {
            return new PszString(new IntPtr(d));
        }

        public static unsafe implicit operator void*(PszString p)
        {
            return (void*)p.m_value;
        }
        public static unsafe implicit operator byte*(PszString p)
        {
            return p.m_value;
        }
        public static unsafe implicit operator sbyte*(PszString p)
        {
            return (sbyte*)p.m_value;
        }
        public static unsafe implicit operator IntPtr(PszString p)
        {
            return (IntPtr)p.m_value;
        }
        public static implicit operator string(PszString p)
        {
            return p.ToString();
        }
        public static unsafe implicit operator int(PszString p)
        {
            return (int)(IntPtr)p.m_value;
        }
        public static unsafe implicit operator long(PszString p)
        {
            return (long)(IntPtr)p.m_value;
        }
        public static unsafe implicit operator uint(PszString p)
        {
            return (uint)(int)(IntPtr)p.m_value;
        }

        public static bool operator !=(PszString lhs, PszString rhs)
        {
            return !lhs.Equals(rhs);
        }

        /// <summary>
        /// Trailing whitespace on both sides is moved to the end: "ab  " - "cd" trims to "ab" and
        /// "cd", joins them to "abcd", then pads to 4 + 2 = 6 characters as "abcd  ".
        /// </summary>
        public static PszString operator -(PszString lhs, PszString rhs)
        {
            string cLeft = lhs.ToString();
            string cRight = rhs.ToString();
            return new PszString((cLeft.TrimEnd(null) + cRight.TrimEnd(null)).PadRight(cLeft.Length + cRight.Length));
        }

        public static PszString operator -(PszString lhs, string rhs)
        {
            string cLeft = lhs.ToString();
            return new PszString((cLeft.TrimEnd(null) + rhs.TrimEnd(null)).PadRight(cLeft.Length + rhs.Length));
        }

        /// <summary>
        /// Same trailing-blank rule, but the result stays a managed string, so no unmanaged buffer
        /// is allocated.
        /// </summary>
        public static string operator -(string lhs, PszString rhs)
        {
            string cRight = rhs.ToString();
            return (lhs.TrimEnd(null) + cRight.TrimEnd(null)).PadRight(lhs.Length + cRight.Length);
        }


        /// <summary>
        /// &gt;= and &lt;= are the negations of LessThan and GreaterThan, so they agree with &lt;
        /// and &gt; by construction.
        /// </summary>
        public static bool operator >=(PszString lhs, PszString rhs)
        {
            return !lhs.LessThan(rhs);
        }

        public static bool operator <=(PszString lhs, PszString rhs)
        {
            return !lhs.GreaterThan(rhs);
        }

        public static bool operator <(PszString lhs, PszString rhs)
        {
            return lhs.LessThan(rhs);
        }


        public override bool Equals(object o)
        {
            // Only a boxed PszString can be equal; any other type, including an IntPtr or a
            // string, gives false.
            return (o != null) && (o.GetType() == typeof(PszString))
                   && this.Equals((PszString)o);
        }


        public unsafe uint Length
        {
            get
            {
                // Counts bytes up to the first zero on every call, so the cost grows with the text
                // length; a null pointer gives 0.
                uint i = 0;

                if (m_value != null)
                {
                    while (m_value[i] != 0)
                    {
                        i++;
                    }
                }

                return i;
            }
        }

        public override unsafe int GetHashCode()
        {
            // Hashes the address, not the bytes, so two buffers holding equal text generally hash
            // differently.
            return (int)(IntPtr)m_value;
        }

        [SecurityCritical]
        public unsafe PszString(string s)
        {
            // Allocates unmanaged memory for the text; that memory stays allocated until Free is
            // called on this value.
            m_value = (byte*)VulcanRTFuncs.Functions.String2Mem(s);
        }

        public unsafe PszString(IntPtr p)
        {
            m_value = (byte*)p;
        }

        public unsafe bool IsNull { get { return m_value == null; } }

        public static bool operator ==(PszString lhs, PszString rhs)
        {
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Reads or writes one byte with no check against Length or for a null pointer, so the
        /// offset must lie inside the buffer.
        /// </summary>
        public unsafe byte this[uint offset]
        {
            get
            {
                return m_value[offset];
            }
            set
            {
                m_value[offset] = value;
            }
        }

        public unsafe IntPtr Address
        {
            get
            {
                return (IntPtr)m_value;
            }
        }

        public static PszString operator +(PszString lhs, PszString rhs)
        {
            // Both sides are copied into a new buffer; the inputs are left unchanged and each
            // still needs its own Free.
            return new PszString(lhs.ToString() + rhs.ToString());
        }

        public static PszString operator +(PszString lhs, string rhs)
        {
            return new PszString(lhs.ToString() + rhs);
        }

        public static string operator +(string lhs, PszString rhs)
        {
            return lhs + rhs.ToString();
        }

        /// <include file="ClassLibrary/pszclass/pszstructure.xml" path="docs/Pointer/pszstructure/ToString/*" />
        public override unsafe string ToString()
        {
            // Passes the scanned Length so Mem2String converts exactly the bytes before the
            // terminator.
            return VulcanRTFuncs.Functions.Mem2String(m_value, Length);
        }

        public unsafe bool IsEmpty
        {
            get
            {
                bool lIsEmpty = true;
                if (m_value != null)
                {
                    int n = 0;
                    byte cur;
                    // Stops at the terminating zero or at the first byte that is not a space, CR,
                    // LF or tab: "  \t" counts as empty, " x" does not.
                    while ((cur = m_value[n++]) != 0)
                    {
                        if (cur != ' ' && cur != '\r' && cur != '\n' && cur != '\t')
                        {
                            lIsEmpty = false;
                            break;
                        }
                    }
                }
                return lIsEmpty;
            }
        }

        #endregion
    }
}
