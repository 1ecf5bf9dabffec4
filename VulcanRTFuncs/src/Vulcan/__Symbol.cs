/*
 * Represents a symbol as a 32-bit index into a process-wide string table, so equal texts share one
 * index. The static constructor seeds slot 0 with the empty string as the null symbol. The
 * constructors go through __Init, which under a lock interns new text, appends it to _list and
 * records its index in _hashHelper. Equality compares indexes, or text when the other side is a
 * string, while the ordering operators compare texts with Functions.__StringCompare. The
 * IConvertible members convert the symbol's text. SysGetAtomName caches one unmanaged copy of the
 * text for each symbol and frees them all when the process exits.
 */
namespace Vulcan
{
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Diagnostics;
    using System.Runtime.InteropServices;
    using VulcanRTFuncs;

    /// <summary>
    /// Copying a symbol copies only its index; all text lives in the shared static tables.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplayAttribute("{AsSymString(),nq}", Type = "SYMBOL")]
    public struct __Symbol : IConvertible, ICloneable, IComparable, IEnumerable
    {
        // should only be one variable in a Symbol
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private UInt32 _index; // _index of this symbol in _list below

        /// <summary>
        /// Entries are only ever appended in this code, so an index stays valid for the life of the
        /// process. The list also serves as the lock guarding both _list and _hashHelper.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        static List<string> _list;          // list of symbols that have been defined.
        /// <summary>
        /// Created on the first SysGetAtomName call and keyed by symbol index; it is null until
        /// then.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        static HybridDictionary _pszlist;   // cache of PszString values per symbol (only used by SysGetAtomName)
        /// <summary>
        /// Text-to-index mirror of _list, so __Init finds an existing symbol without scanning; Find
        /// still scans _list.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        static Dictionary<string, int> _hashHelper;

        #region IConvertible
        /// <exclude/>
        public double ToDouble(System.IFormatProvider provider) { return ((IConvertible)ToString()).ToDouble(provider);}
        /// <exclude/>
        public override string ToString() { return ((_index == 0 || _index == 0xffff) ? "" : _list[(int)_index]); }
        /// <exclude/>
        public string ToString(System.IFormatProvider provider) { return ((IConvertible)ToString()).ToString(provider);}
        /// <exclude/>
        public bool IsEmpty { get { return _index == 0;} }
        /// <exclude/>
        public float ToSingle(System.IFormatProvider provider) { return ((IConvertible)ToString()).ToSingle(provider);}
        /// <exclude/>
        public byte ToByte(System.IFormatProvider provider) { return ((IConvertible)ToString()).ToByte(provider);}
        /// <exclude/>
        public sbyte ToSByte(System.IFormatProvider provider) { return ((IConvertible)ToString()).ToSByte(provider);}
        /// <exclude/>
        public static bool operator > (__Symbol leftOperand, __Symbol rightOperand) { return Functions.__StringCompare(leftOperand.ToString(), rightOperand.ToString()) > 0;}
        /// <exclude/>
        public static bool operator > (__Symbol leftOperand, string rightOperand) { return Functions.__StringCompare(leftOperand.ToString(), rightOperand) > 0;}
        /// <exclude/>
        public static bool operator > (string leftOperand, __Symbol rightOperand) { return Functions.__StringCompare(leftOperand, rightOperand.ToString()) > 0;}
        /// <exclude/>
        public static implicit operator __Symbol (string s) { return new __Symbol(s,true); }
        /// <exclude/>
        public static implicit operator string (__Symbol s) { return s.ToString(); }
        /// <exclude/>
        public object ToType(System.Type conversionType, System.IFormatProvider provider) { return ((IConvertible)ToString()).ToType(conversionType, provider); }
        /// <exclude/>
        public static bool operator !=(__Symbol leftOperand, __Symbol rightOperand) { return ! ( leftOperand.Equals(rightOperand) ); }
        /// <exclude/>
        public static bool operator !=(__Symbol leftOperand, string rightOperand) { return ! ( leftOperand.Equals(rightOperand) ); }
        /// <exclude/>
        public static bool operator !=(string leftOperand, __Symbol rightOperand) { return ! ( rightOperand.Equals(leftOperand) ); }
        /// <exclude/>
        public static bool operator !=(__Symbol leftOperand, UInt32 rightOperand) { return ! ( leftOperand._index == rightOperand ); }
        /// <exclude/>
        public static bool operator !=(UInt32 leftOperand, __Symbol rightOperand) { return ! ( rightOperand._index == leftOperand ); }
        /// <exclude/>
        public static bool operator !=(__Symbol leftOperand, object rightOperand) { return ! ( leftOperand == rightOperand ); }
        /// <exclude/>
        public static bool operator !=(object leftOperand, __Symbol rightOperand) { return ! ( rightOperand == leftOperand ); }
        /// <exclude/>
        public static bool operator !=(__Symbol leftOperand, __Usual rightOperand) { if (! (rightOperand.IsSymbol)) { throw Error.UsualBinaryOpError("!=", false, StringResources.GetString("ArgsIncompatible"), (__Usual)leftOperand, rightOperand);} return leftOperand != (__Symbol)rightOperand; }
        /// <exclude/>
        public static bool operator !=(__Usual leftOperand, __Symbol rightOperand) { if (! (leftOperand.IsSymbol)) { throw Error.UsualBinaryOpError("!=", true, StringResources.GetString("ArgsIncompatible"), leftOperand, (__Usual)rightOperand);} return rightOperand != (__Symbol)leftOperand; }
        /// <exclude/>
        public static bool operator >=(__Symbol leftOperand, __Symbol rightOperand) { return Functions.__StringCompare(leftOperand.ToString(), rightOperand.ToString()) > -1;}
        /// <exclude/>
        public static bool operator >=(__Symbol leftOperand, string rightOperand) { return Functions.__StringCompare(leftOperand.ToString(), rightOperand) > -1;}
        /// <exclude/>
        public static bool operator >=(string leftOperand, __Symbol rightOperand) { return Functions.__StringCompare(leftOperand, rightOperand.ToString()) > -1;}
        /// <exclude/>
        static __Symbol()
        {
            // Index 0 is the default value of the struct, so a default symbol reads as "" and
            // IsEmpty is true; __Init("") also maps to 0 through _hashHelper.
            _list = new List<string>();
            _list.Add("");
            _hashHelper = new Dictionary<string, int>();
            _hashHelper.Add("", 0);
        }
        /// <exclude/>
        public static bool operator <=(__Symbol leftOperand, __Symbol rightOperand) { return Functions.__StringCompare(leftOperand.ToString(), rightOperand.ToString()) < 1; }
        /// <exclude/>
        public static bool operator <=(__Symbol leftOperand, string rightOperand) { return Functions.__StringCompare(leftOperand.ToString(), rightOperand) < 1; }
        /// <exclude/>
        public static bool operator <=(string leftOperand, __Symbol rightOperand) { return Functions.__StringCompare(leftOperand, rightOperand.ToString()) < 1; }
        /// <exclude/>
        public TypeCode GetTypeCode() { return TypeCode.Object; }
        /// <exclude/>
        public static bool operator <(__Symbol leftOperand, __Symbol rightOperand) { return Functions.__StringCompare(leftOperand.ToString(), rightOperand.ToString()) < 0; }
        /// <exclude/>
        public static bool operator <(__Symbol leftOperand, string rightOperand) { return Functions.__StringCompare(leftOperand.ToString(), rightOperand) < 0; }
        /// <exclude/>
        public static bool operator <(string leftOperand, __Symbol rightOperand) { return Functions.__StringCompare(leftOperand, rightOperand.ToString()) < 0; }
        /// <exclude/>
        public Int64 ToInt64(System.IFormatProvider provider) { return ((IConvertible)ToString()).ToInt64(provider);}
        /// <exclude/>
        public Int32 ToInt32(System.IFormatProvider provider) { return ((IConvertible)ToString()).ToInt32(provider);}
        /// <exclude/>
        public char ToChar(System.IFormatProvider provider) { return ((IConvertible)ToString()).ToChar(provider);}
        /// <exclude/>
        public object Clone() { return new __Symbol(_index); }
        /// <exclude/>
        public int CompareTo(Object o)
        {
            // Null sorts before any symbol, and any type other than string or __Symbol returns 1.
            // This uses String.CompareTo rather than Functions.__StringCompare, so its ordering
            // need not match the < and > operators.
            if (o == null)
                return 1;
            Type t = o.GetType();
            if (t == typeof(string))
                return ToString().CompareTo((string)o);
            else if (t == typeof(__Symbol))
            {
                __Symbol oSymbol = (__Symbol)o;
                // The same index means the same text, so the string comparison is skipped.
                if (_index == oSymbol._index)
                    return 0;
                else
                    return (ToString().CompareTo(oSymbol.ToString()));
            }
            else
                return 1;
        }
        /// <exclude/>
        public static explicit operator UInt32 (__Symbol s) { return s._index; }
        /// <exclude/>
        public static explicit operator __Symbol (UInt32 dw) { return dw >= _list.Count ? new __Symbol(0) : (new __Symbol(dw)); }
        /// <exclude/>
        public override bool Equals(Object o)
        {
            // Only a boxed __Symbol with the same index counts as equal here; a string argument
            // returns false, unlike Equals(string) and operator ==(__Symbol, object).
            return ((o != null) && (o.GetType() == typeof(__Symbol)) && ((__Symbol)o)._index == _index);
        }
        /// <exclude/>
        public bool Equals(__Symbol s)
        {
            return (s._index == _index);
        }
        /// <exclude/>
        public bool Equals(string s)
        {
            // An ordinal text comparison that does not fold case: a symbol made from "ABC" equals
            // "ABC" but not "abc". Null never matches.
            return ((s != null) && (ToString() == s));
        }
        /// <exclude/>
        public static __Symbol Find(string s)
        {
            int index;
            // The lock keeps the scan from racing with an __Init that is appending to the list.
            lock (_list)
            {
                index = _list.IndexOf(s);
            }
            // Looks a symbol up without adding it, and is case-sensitive: if "ABC" exists only
            // through the upper-casing string conversion, Find("abc") returns index 0xffff, which
            // ToString reads as empty.
            return index != -1 ? new __Symbol((UInt32)index) : new __Symbol(0xffff);
        }
        /// <exclude/>
        public override int GetHashCode() { return (int)_index; }
        #endregion

        #region  Constructors
        /// <exclude/>
        public __Symbol(string s)
        {
            // In a struct constructor every field must be assigned before an instance method is
            // called. A null string leaves the index at 0, the empty symbol.
            _index = 0;
            this.__Init(s);
        }
        /// <exclude/>
        public __Symbol(__Symbol s1, __Symbol s2)
        {
            _index = 0;
            // Joins the two texts and interns the result, so #AB and #CD give the symbol for
            // "ABCD".
            this.__Init(s1.ToString() + s2.ToString());
        }
        /// <exclude/>
        public __Symbol(__Symbol s1, __Symbol s2, __Symbol s3)
        {
            _index = 0;
            this.__Init(s1.ToString() + s2.ToString() + s3.ToString());
        }
        /// <exclude/>
        public __Symbol(string s, bool toUpper)
        {
            _index = 0;
            // The implicit string conversion takes this path with toUpper true, so "abc" and "ABC"
            // become one symbol. With toUpper true, a null s throws, because ToUpperInvariant is
            // called on it.
            this.__Init(toUpper ? s.ToUpperInvariant() : s);
        }

        /// <exclude/>
        private __Symbol(UInt32 index)
        {
            // Stores the index without checking it against _list; Clone passes an existing index,
            // and the UInt32 conversion checks the range first.
            _index = index;
        }
        #endregion

        /// <exclude/>
        public string AsSymString()
        {
            // Index 0 shows as NULL_SYMBOL and a valid index as # plus its text. An index past the
            // end of the table, such as Find's 0xffff while the table is smaller, shows as
            // <invalid symbol>.
            return (_index != 0) ?
                       ((_index < (UInt32)_list.Count) ? ("#" + _list[(int)_index]) : "<invalid symbol>") : "NULL_SYMBOL";
        }

        /// <exclude/>
        public static bool operator ==(__Symbol leftOperand, __Symbol rightOperand)
        {
            return leftOperand.Equals(rightOperand);
        }

        /// <exclude/>
        public static bool operator ==(__Symbol leftOperand, string rightOperand)
        {
            return leftOperand.Equals(rightOperand);
        }

        /// <exclude/>
        public static bool operator ==(string leftOperand, __Symbol rightOperand)
        {
            return rightOperand.Equals(leftOperand);
        }

        /// <exclude/>
        public static bool operator ==(__Symbol leftOperand, UInt32 rightOperand)
        {
            // Compares the raw index, not the text, so a symbol equals the UInt32 it converts to
            // explicitly.
            return leftOperand._index == rightOperand;
        }

        /// <exclude/>
        public static bool operator ==(UInt32 leftOperand, __Symbol rightOperand)
        {
            return rightOperand._index == leftOperand;
        }

        /// <exclude/>
        public static bool operator ==(__Symbol leftOperand, object rightOperand)
        {
            // A null object matches only the empty symbol at index 0, not the not-found index
            // 0xffff. A boxed symbol compares by index, a string by text, and any other type is
            // unequal.
            if (rightOperand == null)
                return (leftOperand._index == 0);
            else if (rightOperand.GetType() == typeof(__Symbol))
                return leftOperand == (__Symbol)rightOperand;
            else if (rightOperand.GetType() == typeof(string))
                return leftOperand == (string)rightOperand;
            else return false;
        }

        /// <exclude/>
        public static bool operator ==(object leftOperand, __Symbol rightOperand)
        {
            return rightOperand == leftOperand;
        }

        /// <exclude/>
        public static bool operator ==(__Symbol leftOperand, __Usual rightOperand)
        {
            // A usual that does not hold a symbol raises an incompatible-arguments error rather
            // than comparing as unequal.
            if (!rightOperand.IsSymbol)
            {
                throw Error.UsualBinaryOpError("==", false, StringResources.GetString("ArgsIncompatible"), (__Usual)leftOperand,
                    rightOperand);
            }
            return leftOperand == (__Symbol)rightOperand;
        }

        /// <exclude/>
        public static bool operator ==(__Usual leftOperand, __Symbol rightOperand)
        {
            if (!leftOperand.IsSymbol)
            {
                throw Error.UsualBinaryOpError("==", true, StringResources.GetString("ArgsIncompatible"), leftOperand,
                    (__Usual)rightOperand);
            }
            return rightOperand == (__Symbol)leftOperand;
        }
        /// <exclude/>
        public System.DateTime ToDateTime(System.IFormatProvider provider) { return ((IConvertible)ToString()).ToDateTime(provider); }
        /// <exclude/>
        public UInt16 ToUInt16(System.IFormatProvider provider) { return ((IConvertible)ToString()).ToUInt16(provider); }

        /// <summary>Releases all memory blocks that are cached in PszString variables</summary>
        /// <seealso cref="SysGetAtomName"/>
        unsafe public static void __ReleasePSZs(object o, EventArgs args)
        {
            // Registered by SysGetAtomName as a ProcessExit handler. Every cached PszString is
            // freed with MemFree; exceptions are swallowed so one failed free does not stop the
            // rest.
            System.Collections.IDictionaryEnumerator enumerator = __Symbol._pszlist.GetEnumerator();
            while (enumerator.MoveNext()){
                try{
                    Functions.MemFree((void*)(System.IntPtr)(PszString)enumerator.Value);
                }
                catch{
                    // ignored because programmer might already
                    // have freed memory
                }
            }

        }

        /// <exclude/>
        public Int16 ToInt16(System.IFormatProvider provider) { return ((IConvertible)ToString()).ToInt16(provider); }
        /// <exclude/>
        public System.Collections.IEnumerator GetEnumerator() { return ToString().GetEnumerator(); }
        /// <exclude/>
        public decimal ToDecimal(System.IFormatProvider provider) { return ((IConvertible)ToString()).ToDecimal(provider); }
        /// <exclude/>
        private void __Init(string s)
        {
            if (s != null)
            {
                int nIndex;
                // Lookup and append happen under one lock, so two threads adding the same new text
                // get the same index and the two tables stay in step.
                lock (_list)
                {
                    // Stores the runtime's single interned instance of the text, so the table
                    // shares that string.
                    string cInterned = String.Intern(s);
                    if(_hashHelper.ContainsKey(cInterned))
                        nIndex = _hashHelper[cInterned];
                    else{
                        // The new entry's index is Count - 1, so the first string added after the
                        // seeded "" gets index 1.
                        _list.Add(cInterned);
                        nIndex = _list.Count - 1;
                        _hashHelper.Add(cInterned, nIndex);
                    }
                }
                _index = (UInt32)nIndex;
            }
        }
        /// <exclude/>
        public static UInt32 MaxAtom() { return (UInt32)(_list.Count - 1); }
        /// <exclude/>
        public bool ToBoolean(System.IFormatProvider provider) { return ((IConvertible)ToString()).ToBoolean(provider); }
        /// <exclude/>
        public UInt32 ToUInt32(System.IFormatProvider provider) { return ((IConvertible)ToString()).ToUInt32(provider); }
        /// <exclude/>
        public UInt64 ToUInt64(System.IFormatProvider provider) { return ((IConvertible)ToString()).ToUInt64(provider); }

        /// <summary>Allocates and returns a pointer to the symbol as a null-terminated string.</summary>
        /// <returns>the pointer to the symbol</returns>
        /// <remarks>SysGetAtomName() will store the PszString that points to the symbol, so any
        /// subsequent calls to SysGetAtomName() will use the cached PszString memory
        /// </remarks>
        public PszString SysGetAtomName()
        {
            // this should not be done this way, but we assume that
            // not too many of these are called
            if (_pszlist == null)
            {
                // The cache and the exit handler are created together, so every allocation made
                // later is freed when the process exits.
                _pszlist = new HybridDictionary();
                AppDomain.CurrentDomain.ProcessExit += new EventHandler(__ReleasePSZs);
            }

            PszString result;
            // Keyed by the boxed index, and a missing key yields null. The first call for a symbol
            // allocates memory, and later calls return the same pointer.
            object o = _pszlist[this._index];
            if (o == null)
            {
                // StringAlloc copies the text into unmanaged memory, which stays cached until the
                // exit handler frees it.
                result = Functions.StringAlloc(this.ToString());
                _pszlist.Add(_index, result);
            }
            else
                result = (PszString)o;
            return result;
        }

    }
}
