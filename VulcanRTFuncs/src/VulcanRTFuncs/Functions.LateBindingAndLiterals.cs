using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace VulcanRTFuncs
{


    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Text;
    using global::System.Diagnostics;
    using global::System.Reflection;
    using global::System.Reflection.Emit;
    using Vulcan.Runtime;
    using global::System.Runtime.InteropServices;
    using global::System.Globalization;
    using global::System.Collections.Concurrent;
    using Vulcan;
    using Vulcan.Internal;
    using RDD = Vulcan.RDD;

    public sealed partial class Functions
    {
        #region Methods
        /// <summary>
        /// Formats iSource right-aligned in a field of iStateDigits columns, padded with spaces. -1
        /// means a 30-column buffer whose leading spaces are trimmed at the end. When the digits
        /// plus any minus sign do not fit, the result is iStateDigits asterisks. Examples: 123 in 5
        /// gives "  123", -123 in 5 gives " -123", 12345 in 5 gives "12345", and -12345 in 5 gives
        /// "*****".
        /// </summary>
        internal static string FormatDigits(int iSource, int iStateDigits)
        {
            string StrInt = null;
            bool increased = false;
            uint n;
            int l;
            uint nMagnitude;
            uint number;
            bool isnegative;
            int length;
            uint digits;
            bool lUseState;
            // length counts the columns still free; each digit written lowers it by one.
            if (iStateDigits == - 1)
            {
                lUseState = true;
                length = 30;
            }
            else
            {
                lUseState = false;
                length = iStateDigits;
            }
            isnegative = false;
            if (iSource < 0)
            {
                isnegative = true;
                // Negating int.MinValue wraps to itself in unchecked arithmetic, and the cast to
                // uint then yields its magnitude, 2147483648.
                nMagnitude = (uint) ( - 1 * iSource);
                // Ten-digit negatives get one extra column for the sign and, further down, lose
                // their leading padding. For example, -1234567890 in 10 or 12 columns gives
                // "-1234567890", 11 characters.
                if (nMagnitude > 999999999)
                {
                    length += 1;
                    increased = true;
                }
            }
            else
                nMagnitude = (uint) iSource;
            n = (uint) length;
            StringBuilder sBuff = new StringBuilder((int) n);
            sBuff.Append(' ', (int) n);
            l = (int) n - 1;
            // Zero makes no loop passes, so its single digit is written here.
            if (nMagnitude == 0)
            {
                sBuff[l] = '0';
                length -= 1;
                l -= 1;
            }
            while (nMagnitude > 0)
            {
                digits = nMagnitude % 10;
                nMagnitude /= 10;
                sBuff[l] = (char) ('0' + digits);
                length -= 1;
                // Stops as soon as the field is full with digits left. With -1 the 30 columns
                // always suffice, so this check and the sign check below only fire for an explicit
                // width.
                if (length == 0 && nMagnitude > 0)
                {
                    StrInt = new string('*', iStateDigits);
                    return StrInt;
                }
                l -= 1;
            }
            if (isnegative)
            {
                // No column is left for the minus sign.
                if (length == 0)
                {
                    StrInt = new string('*', iStateDigits);
                    return StrInt;
                }
                sBuff[l] = '-';
                if (increased)
                {
                    if (l > - 1)
                    {
                        sBuff.Remove(0, l);
                        l = - 1;
                    }
                }
            }
            else
            {
                // Moves l back onto the first digit so the trim below keeps it; for negatives l
                // already points at the sign.
                l += 1;
                length += 1;
            }
            // Trims only in the -1 mode; explicit widths keep their padding.
            if (lUseState && l > - 1)
            {
                sBuff.Remove(0, l);
            }
            StrInt = sBuff.ToString();
            return StrInt;
        }
        public static short AbsShort(short n)
        {
            // -32768 has no positive short counterpart, so Math.Abs throws OverflowException for
            // it.
            short retVal = Math.Abs(n);
            return retVal;
        }

        /// <summary>
        /// Clear the name of a disk index.
        /// </summary>
        /// <param name="cOrdBag">Alias for the index file (.idx or .cdx). The default is the name of the index file, without the path and extension.</param>
        /// <param name="uOrder">Position of the index in the index list. The first position is 1, which is the default. Negative numbers are interpreted as a zero.</param>
        /// <exception cref="Vulcan.Error">A run-time error is thrown if the function fails and a user-defined ERROR block is assigned.</exception>
        [ClipperCallingConvention( new string[]{"uOrder","cOrdBag"} )]
        public static bool DBClearIndex(params __Usual[] a)
        {
            bool RetVal;
            __Usual uOrder = default(__Usual), cOrdBag = default(__Usual);
            if ((a != null && a.Length > 0) )
            {
                cOrdBag = a[0];
                if ((a.Length > 1) )
                {
                    uOrder = a[1];
                }
            }
            RetVal = VulcanRTFuncs.Functions.OrdListClear(uOrder,cOrdBag);
            return RetVal;
        }

        /// <summary>
        /// Write text to binary file.
        /// </summary>
        /// <param name="pHandle">Handle of an open binary file in base 10.</param>
        /// <exception cref="Vulcan.Error">A run-time error is thrown if the function fails and a user-defined ERROR block is assigned.</exception>
        public unsafe static uint FWriteText(void* pHandle, string  c )
        {
            // Writes the whole string, counting characters; c must not be null.
            uint RetVal = FWriteText(pHandle, c, (uint) c.Length);
            return RetVal;
        }

        /// <summary>
        /// Write binary text to binary file.
        /// </summary>
        /// <param name="pHandle">Handle of an open binary file in base 10.</param>
        /// <param name="dwCount">Number of bytes/characters to write as an unsigned long integer in base 10. If you specify a character count (the default) or the length of the text, the entire text is written into the file.</param>
        /// <exception cref="Vulcan.Error">A run-time error is thrown if the function fails and a user-defined ERROR block is assigned.</exception>
        public unsafe static uint FWriteText(void* pHandle, string  c,  uint dwCount )
        {
            // The last argument is the negation of the current SetAnsi() setting.
            uint RetVal = RawWrite(pHandle, c, dwCount, SetAnsi() == false);
            return RetVal;
        }

        /// <summary>
        /// Returns how many characters, counted from nStart, make up the next output line of at
        /// most nLineLen display columns. Tabs advance to NextTabStop. Spaces and tabs mark the
        /// last place a wrap may break. Example with wrap on: for "abc def", start 0, width 5, the
        /// scan reads up to 'e' (column 6), then backs up to just after the space and returns 4.
        /// </summary>
        internal static int MemoLineLength(string cMemo, int nStart, int nLineLen, int nTabSize, bool lWrap)
        {
            int nRetVal;
            bool loop;
            int nChar, l, nThisPos=default(int), nCol=default(int);
            int maxlen = cMemo.Length;
            l = nStart;
            loop = true;
            int nChrWidth=default(int); 
            // The loop keeps running while nCol equals nLineLen, reading one character past a full
            // line so that overflow can be detected below.
            while (loop && l < maxlen && nCol <= nLineLen)
            {
                nChar = cMemo[l];
                if (nChar == 9)
                {
                    nThisPos = l;
                    nCol = NextTabStop(nCol, nTabSize);
                }
                else if (nChar == 32)
                {
                    nThisPos = l;
                    nCol += 1;
                }
                else if (IsLineBreak(cMemo, l, ref nChrWidth))
                {
                    // A break of width 3338 always ends the line; any other break ends it only
                    // when wrapping is off. Either way the break and the character after it are
                    // both stepped over, so they count toward the returned length.
                    if (nChrWidth == 3338) // 0x0d0a
                        loop = false;
                    else if (lWrap == false)
                        loop = false;
                    l += 1;
                }
                else
                {
                    nCol += 1;
                }
                l += 1;
            }
            // On overflow with wrap on, the line ends right after the last blank. If there is no
            // blank, or wrap is off, only the character that overflowed is given back. nThisPos is
            // an absolute index, so a blank at index 0 counts as none.
            if (nCol > nLineLen)
            {
                if (lWrap)
                {
                    if (nThisPos > 0)
                        l = nThisPos + 1;
                    else
                        l -= 1;
                }
                else
                    l -= 1;
            }
            nRetVal = l - nStart;
            return nRetVal;
        }
        /// <summary>
        /// Calls method cName on oObject. If SendHelper cannot, the object's NoMethod is called
        /// with the upper-cased name prepended to the arguments. Error 13 follows when that fails
        /// too.
        /// </summary>
        internal static __Usual __Send(object oObject, string cName, params __Usual[] args)
        {
            __Usual uRetVal = default(__Usual);
            if (!SendHelper(oObject, cName, args, ref uRetVal))
            {
                __Usual[] aNoMethodArgs = new __Usual[args.Length + 1];
                cName = cName.ToUpperInvariant();
                // Set before the call, so NoMethod and anything it calls see the name being
                // dispatched.
                State.NoMethod = cName;
                aNoMethodArgs[0] = cName;
                Array.Copy(args, 0, aNoMethodArgs, 1, args.Length);
                if (!SendHelper(oObject, "NoMethod", aNoMethodArgs, ref uRetVal))
                {
                    throw Vulcan.Error.VOError(13u, "Send", nameof(cName), 2, new __Array(new __Usual[] {cName}));
                }
            }
            return uRetVal;
        }
        #endregion

        /// <summary>
        /// Converts a string to a symbol.
        /// </summary>
        public static __Symbol String2Atom(string s)
        {
            __Symbol retVal = new __Symbol(s);
            return retVal;
        }

        /// <summary>
        /// Clear order names from the index file.
        /// </summary>
        /// <param name="cOrdBag">Alias for the index file (.idx or .cdx). The default is the name of the index file, without the path and extension.</param>
        /// <param name="uOrder">Position of the index in the index list. The first position is 1, which is the default. Negative numbers are interpreted as a zero.</param>
        /// <exception cref="Vulcan.Error">A run-time error is thrown if the function fails and a user-defined ERROR block is assigned.</exception>
        [ClipperCallingConvention( new string[]{"cOrdBag","uOrder"} )]
        public static bool OrdListClear(params __Usual[] a)
        {
            __Usual uOrder = default(__Usual), cOrdBag = default(__Usual);
            if ((a != null && a.Length > 0) )
            {
                cOrdBag = a[0];
                if ((a.Length > 1) )
                {
                    uOrder = a[1];
                }
            }
            // NIL becomes "" so the string cast below holds.
            if (IsNil(cOrdBag) )
            {
                cOrdBag = "";
            }
            bool lOk = VODBOrdListClear((string) cOrdBag,uOrder);
            if (lOk == false)
            {
                // On failure, the return value is whatever DoError yields.
                lOk = (bool) DoError("ORDLISTCLEAR");
            }
            return lOk;
        }

        [Obsolete("'RegisterAxit()' is not supported and has no effect.  Destructor method are registered automatically by the CLR.")]
        public static void RegisterAxit(object o)
        {
           return;
        }
        public static bool VODBRelation(uint nRelation, ref string sRelation)
        {
            bool RetVal = default(bool);
            RDD.RDDBase oRDD = CurrentWorkareaOrFail ("VULCANRTFUNCS.FUNCTIONS:VODBRELATION");
            // Converts the 1-based relation number to 0-based. 0 is left alone, so 0 and 1 both
            // address the first relation.
            if (nRelation != 0)
            {
                nRelation -= 1;
            }
            if (oRDD != null)
            {
                RetVal = oRDD.RelText(nRelation, ref sRelation);
            }
            return RetVal;
        }

        #region Methods
        /// <summary>
        /// Converts a field-structure array to DBFFIELD records. Each row needs at least four
        /// elements, and elements 0 to 3 go to the DBFFIELD constructor in that order. An empty
        /// array gives an empty result.
        /// </summary>
        internal static RDD.DBFFIELD[] ToDbfFields(__Array aStru)
        {
            RDD.DBFFIELD[] aRetVal;
            int nI;
            int nLen = aStru.Length;
            RDD.DBFFIELD[] aFields = new RDD.DBFFIELD[nLen];
            for (nI = 1; nI <= nLen; nI++)
            {
                aFields[nI - 1] = new RDD.DBFFIELD((string) aStru.__GetElement(new int[] {nI - 1, 0}), (string) aStru.__GetElement(new int[] {nI - 1, 1}), 
                                                   (uint) aStru.__GetElement(new int[] {nI - 1, 2}), (uint) aStru.__GetElement(new int[] {nI - 1, 3}));
            }
            aRetVal = aFields;
            return aRetVal;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Delete an index order.
        /// </summary>
        /// <param name="uOrder">Index order to be deleted. This can be a numeric position, an order name, or a symbol with the order name. The default index is 1.</param>
        /// <param name="cOrdBag">Alias name of the index file, which is the name of the file without a path and an extension by default.</param>
        /// <exception cref="Vulcan.Error">A run-time error is thrown if the function fails and a user-defined ERROR block is assigned.</exception>
        [ClipperCallingConvention( new string[]{"uOrder","cOrdBag"} )]
        public static bool DBDeleteOrder(params __Usual[] a)
        {
            bool RetVal;
            __Usual uOrder = default(__Usual), cOrdBag = default(__Usual);
            if ((a != null && a.Length > 0) )
            {
                uOrder = a[0];
                if ((a.Length > 1) )
                {
                    cOrdBag = a[1];
                }
            }
            // A numeric order is first replaced by the value that request 5 returns for it, so
            // OrdDestroy receives that instead of a position. If the request fails, cName stays
            // NIL and NIL is passed on.
            if (IsNumeric(uOrder) )
            {
                __Usual cName = __Usual._NIL;
                VODBOrderInfo((uint)RDD.DBOrderInfo.NAME,"",uOrder, ref cName);
                uOrder = cName;
            }
            RetVal = OrdDestroy(uOrder,cOrdBag);
            return RetVal;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Clear the name of a disk index.
        /// </summary>
        /// <exception cref="Vulcan.Error">A run-time error is thrown if the function fails and a user-defined ERROR block is assigned.</exception>
        public static string IndexExt()
        {
            return VODBOrdBagExt();
        }

        /// <summary>
        /// Check if strings contain a specified substring.
        /// </summary>
        /// <param name="cSearch">String to search.</param>
        /// <param name="cTarget">Strings to search in.</param>
        public static bool InStr(string cSearch, string cTarget)
        {
            bool RetVal = default(bool);
            // A null or empty cSearch yields false without looking at cTarget; otherwise cTarget
            // must not be null. The ordinal comparison is case-sensitive and culture-independent.
            if (!String.IsNullOrEmpty(cSearch))
            {
                RetVal = cTarget.IndexOf(cSearch ,StringComparison.Ordinal) > - 1;
            }
            return RetVal;
        }
        #endregion

        /// <summary>
        /// Change the ordering of keys.
        /// </summary>
        /// <param name="xOrder">Name or identifier of the index order that should be changed.</param>
        /// <param name="cOrdBag">Name of the index file (.ndx, .mdx, or .cdx) containing the index order to change. If you do not specify a file name, the current open index is used.</param>
        /// <param name="lDescend">Specify .T. if the index order should be changed to descending order, .F. if it should be changed to ascending order, where .F. is the default.</param>
        /// <exception cref="Vulcan.Error">A run-time error is thrown if the function fails and a user-defined ERROR block is assigned.</exception>
        [ClipperCallingConvention( new string[]{"xOrder","cOrdBag","lDescend"} )]
        public static bool OrdDescend(params __Usual[] a)
        {
            bool RetVal;
            __Usual xOrder = default(__Usual), cOrdBag = default(__Usual), lDescend = default(__Usual);
            if ((a != null && a.Length > 0) )
            {
                xOrder = a[0];
                if ((a.Length > 1) )
                {
                    cOrdBag = a[1];
                    if ((a.Length > 2) )
                    {
                        lDescend = a[2];
                    }
                }
            }
            // Anything other than a logical is passed on as NIL.
            if (IsLogic(lDescend) == false)
            {
                lDescend = __Usual._NIL;
            }
            RetVal = (bool) DBOrderInfo((int)RDD.DBOrderInfo.ISDESC,cOrdBag,xOrder,lDescend);
            return RetVal;
        }
        #region Methods
        /// <summary>
        /// Set the default drive or directory for the application.
        /// </summary>
        /// <param name="cNewDir">Drive and/or directory to set as the default.
        ///                       You can use drive letters or UNC server paths as the drive specification.
        ///                       If you omit the drive, the currently active drive will continue to be used. If you specify an empty string (""), no action is taken.
        ///                       Directories and subdirectories in the path are separated by backslashes, and an optional starting backslash character indicates that the path is relative to the root directory.</param>
        [ClipperCallingConvention( new string[]{})]
        [Obsolete("'SetDefaultDir()' is not supported", true)]
        public static void SetDefaultDir(params __Usual[] a)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Determine the amount of available memory for dynamically allocated variables.
        /// </summary>
        /// <returns>Returns an unsigned long integer in base 10 that represents the amount of memory in paragraphs (16-byte blocks) available for allocating dynamic variables.
        ///                       0 paragraphs is available if the amount of free memory is between 1 and 8 KB. 1 paragraph is available if the amount of free memory is between 8 and 24 KB, and so on in 16K byte increments.</returns>
        [Obsolete("'DynShrink()' is not supported", true)]
        public static uint DynShrink()
        {
            uint nRetVal = default(uint);
            return nRetVal;
        }
        #endregion

        /// <summary>
        /// Return the LOWORD of an unsigned double word (32-bit unsigned integer).
        /// </summary>
        /// <param name="dwValue">An unsigned 32-bit integer to translate.</param>
        /// <returns>Returns an unsigned word (16 bit unsigned integer) that contains the low word of dwValue.</returns>
        public static ushort LoWord(uint dwValue)
        {
            // Keeps bits 0 to 15; for example, 0x12345678 gives 0x5678.
            ushort RetVal = (ushort)(dwValue & 65535);
            return RetVal;
        }

        #region Methods
        /// <summary>
        /// Retrieve the current object.
        /// </summary>
        /// <returns>Return the current object.
        ///          If an object has not been previously assigned using <see cref="VulcanRTFuncs.Functions.SysObject(System.Object)" />, any access to system is undefined and therefore returns nil.</returns>
        [Obsolete("'SysObject()' is not supported", true)]
        public static __Usual SysObject()
        {
            return __Usual._NIL;
        }

        /// <summary>
        /// Assign an object for subsequent use.
        /// </summary>
        /// <param name="oSys">The object to be accessed by other functions.</param>
        /// <returns>Return the object previously assigned.</returns>
        /// <exception cref="Vulcan.Error">A run-time error is thrown if the function fails and a user-defined ERROR block is assigned.</exception>
        [Obsolete("'SysObject()' is not supported", true)]
        public static __Usual SysObject(object oSys)
        {
            return __Usual._NIL;
        }
        #endregion

        /// <summary>
        /// Release memory allocated by _FCREATE( _FIELDNAMES *fldNames )
        /// </summary>
        /// <param name="fldNames">FieldNames that need to be released</param>
        public static void _freeFieldNames(_FIELDNAMES fldNames)
        {
           return;
        }


        #region Methods
        /// <summary>
        /// Ensure that a certain datatype is set.
        /// </summary>
        /// <param name="refu">Data of arbitrary type.</param>
        /// <param name="wType">Must be the VO Usual type constant.</param>
        public static void EnforceType(ref __Usual refu, uint wType)
        {
            // NIL is replaced by the empty value of wType. A value of another type throws, and a
            // value already of wType is left as is.
            if (refu == __Usual._NIL)
            {
                refu = EmptyUsual(wType);
            }
            else if (UsualType(refu) != wType)
            {
                throw Vulcan.Error.DataTypeError("EnforceType", "refu", 1, new __Array(new __Usual[] {refu}));
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Determine if a specified class exists in an application.
        /// </summary>
        /// <param name="cName">Name of the class to check for.</param>
        /// <returns>.T. if the class defined by cName exists; otherwise .F. .</returns>
        /// <exception cref="Vulcan.Error">A run-time error is thrown if the function fails and a user-defined ERROR block is assigned.</exception>
        public static bool IsClass(string cName)
        {
            return __FindClass(cName) != null ;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Toggle the ability to manipulate the decimal count in real numbers.
        /// </summary>
        /// <param name="l">Specify .T. to disallow the manipulation of the decimal portion of real numbers (which is the default behavior of the compiler), or .F. to enable this feature and make the decimal count dynamic.</param>
        /// <exception cref="Vulcan.Error">A run-time error is thrown if the function fails and a user-defined ERROR block is assigned.</exception>
        public static bool SetDigitFixed(bool l)
        {
            // Returns the previous setting.
            bool oldVal = State.DigitFixed;
            State.DigitFixed = l;
            return oldVal;
        }

        public static bool SetDigitFixed()
        {
            bool RetVal = State.DigitFixed;
            return RetVal;
        }
        #endregion

        /// <summary>
        /// Retrieve a memory buffer value as an integer.
        /// </summary>
        /// <param name="ptrBuff">A pointer to a memory buffer.</param>
        /// <param name="i">Integer position in the buffer of the signed long integer to be returned.
        ///                             The buffer can be regarded as an array of integers, since each contiguous (four-byte) group of bytes beginning with the buffer's initial address can be retrieved with MemLong().
        ///                             Bytes are read from right to left within each group of four bytes, resulting in higher-order bytes appearing on the left, followed by lower-order bytes then least-significant bytes.
        ///                             This algorithm is also used for storing values in MemLong().
        ///                             The leftmost byte within each group of four bytes is considered its most significant. 0 indicates the first integer in the buffer, 1 indicates the second, etc.</param>
        /// <param name="dwCount">Maximum number of bytes to be stored into the memory buffer. The default is 4</param>
        /// <exception cref="Vulcan.Error">A run-time error is thrown if the function fails and a user-defined ERROR block is assigned.</exception>
        /// <returns>A pointer to a memory buffer.</returns>
        [CLSCompliant(false)]
        public unsafe static int* MemLong(void* ptrBuff, int i, uint dwCount)
        {
            int* RetVal = MemInt(ptrBuff, i, dwCount);
            return RetVal;
        }

        /// <summary>
        /// Widens each of len bytes to one char without code-page conversion, so 0x41 becomes 'A'
        /// and 0xE9 becomes U+00E9. Zero bytes are copied like any other and do not end the string.
        /// </summary>
        internal static unsafe string PtrToString(byte* p, int len )
        {
            string strRet;
            StringBuilder sb = new StringBuilder(len);
            for (int i = 1; i <= len; i++)
            {
               sb.Append((char) p[i - 1]);
            }
            strRet = sb.ToString() ;
            return strRet;
        }
        public static bool VODBSetFound(bool lFound)
        {
            bool RetVal = default(bool);
            RDD.RDDBase oRDD = CurrentWorkareaOrFail ("VULCANRTFUNCS.FUNCTIONS:VODBSETFOUND");
            if (oRDD != null)
            {
                RetVal = oRDD.SetFound(lFound);
            }
            return RetVal;
        }

        /// <summary>
        /// Convert a long integer to a zero-terminated string.
        /// </summary>
        /// <param name="nNumber">A long integer value to be converted to a character string.</param>
        /// <param name="nLength">The length of the string to be returned after the conversion from long integer to string. The default is 0.</param>
        /// <param name="nDecimals">If this parameter is specified as 0, a space and then an ASCII zero-terminated decimal representation of the long integer value are both placed in the memory block to which the return value points.
        ///                         If nLength is zero (the default), the memory pointed to has at least twelve bytes (sign and number of digits plus 1 extra byte overhead for the terminating NULL character).</param>
        /// <exception cref="Vulcan.Error">A run-time error is thrown if the function fails and a user-defined ERROR block is assigned.</exception>
        /// <returns>Returns a pointer to a character string of ASCII characters that represent the decimal digits of nNumber.</returns>
        public static PszString StrLong(int nNumber, uint nLength, uint nDecimals)
        {
            PszString RetVal = StrInt(nNumber, nLength, nDecimals);
            return RetVal;
        }

        /// <summary>
        /// Runs order-info request nOrdinal on the current work area. retval is both input and
        /// output: its value goes to the RDD in itmResult and is replaced by what the RDD leaves
        /// there. Without a current work area, false is returned and retval is untouched.
        /// </summary>
        public static bool VODBOrderInfo(uint nOrdinal, string cBagName, __Usual uOrder, ref __Usual retval)
        {
            bool RetVal = default(bool);
            RDD.RDDBase oRDD = CurrentWorkareaOrFail ("VULCANRTFUNCS.FUNCTIONS:VODBORDERINFO");
            if (oRDD != null)
            {
                RDD.DBORDERINFO orderInfo = new RDD.DBORDERINFO();
                orderInfo.itmResult = __Usual.ToObject(retval);
                orderInfo.itmOrder = __Usual.ToObject(uOrder);
                // A null or empty bag name leaves sBagName at its default.
                if (!string.IsNullOrEmpty(cBagName))
                {
                    orderInfo.sBagName = cBagName;
                }
                // Locking the RDD object keeps the request and the read of its result together
                // against other threads using the same area.
                lock (oRDD)
                {
                    RetVal = oRDD.OrderInfo((RDD.DBOrderInfo)(int) nOrdinal, orderInfo);
                    retval = new __Usual(orderInfo.itmResult);
                }
                // Numeric results of request 24 are mapped to other values by the table below;
                // numbers not listed pass through unchanged.
                if (nOrdinal == (uint)RDD.DBOrderInfo.KEYTYPE)
                {
                    if (IsNumeric(retval))
                    {
                        switch ((int) retval)
                        {
                            case 9:
                                retval = 1;
                                break;
                            case 14:
                                retval = 3;
                                break;
                            case 16:
                                retval = 2;
                                break;
                            case 3:
                                retval = 8;
                                break;
                            case 18:
                                retval = 7;
                                break;
                            case 99998:
                                retval = 9;
                                break;
                            case 99999:
                                retval = 5;
                                break;
                        }
                    }
                }
            }
            return RetVal;
        }

        /// <summary>
        /// Close the work area in the current RDD.
        /// </summary>
        /// <returns>Returns .T. if the work area in the current RDD is successfully closed.</returns>
        public static bool VODBCloseArea()
        {
            bool RetVal = default(bool);
            uint nArea = EnsureWorkarea ("VULCANRTFUNCS.FUNCTIONS:VODBCLOSEAREA");
            // EnsureWorkarea returns 0 when there is no area, and false is returned then.
            if (nArea != 0)
            {
                RetVal = RDD.RDDBase.CloseArea(nArea);
            }
            return RetVal;
        }

        /// <summary>
        /// Append one or more fields into a database.
        /// </summary>
        /// <param name="nSelect">Specifies the work area to be selected. 0 is the default value. Since this is an unsigned number, values less than 2 select the current work area.</param>
        /// <param name="jList">Fields to append.</param>
        /// <returns>.T. if the operation is successful, otherwise .F. .</returns>
        public static bool VODBJoinAppend(uint nSelect, _JOINLIST jList)
        {
            bool lRetVal=default(bool);
            object itmExp = default(object);
            uint nCount = jList.uiCount;
            uint nDestArea = jList.uiDestSel;
            RDD.RDDBase srcRDD;
            RDD.RDDBase destRDD = RDD.RDDBase.GetArea(nDestArea);
            // An invalid destination area records error info and returns false.
            if (destRDD == null)
            {
                 SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBJOINAPPEND");
            }
            // A record is appended to the destination first; a failed append returns false.
            else if (destRDD.Append(true))
            {
                // Entry j of the list is read from its source area and written to field position
                // j-1 of the destination, so destination fields must be in list order. The first
                // failed read or write stops the loop and its false is returned. An empty list
                // also returns false.
                for (uint j = 1; j <= nCount; j++)
                {
                    srcRDD = RDD.RDDBase.GetArea(jList.jfldInfo[j - 1].uiSrcSel);
                    lRetVal = srcRDD.GetValue(jList.jfldInfo[j - 1].uiSrcPos, ref itmExp);
                    if (lRetVal)
                    {
                        lRetVal = destRDD.PutValue(j - 1,itmExp);
                    }
                    if (!lRetVal)
                    {
                        break;
                    }
                }
            }
            return lRetVal;
        }



        /// <summary>
        /// Returns string resource nStringID from a module. It returns cDefault instead, or "" when
        /// cDefault is not a string, in these cases: fewer than two arguments, a zero or
        /// non-numeric ID, an unresolved module, or nothing found by LoadStringW.
        /// </summary>
        [CFUnavailable]
        [ClipperCallingConventionAttribute( new string[]{"cDefault","nStringID","xModule"} )]
        public unsafe static string LoadResString(params __Usual[] a)
        {
            string RetVal;
            __Usual cDefault = default(__Usual), nStringID = default(__Usual), xModule = default(__Usual);
            if ((a != null && a.Length > 0) )
            {
                cDefault = a[0];
                if ((a.Length > 1) )
                {
                    nStringID = a[1];
                    if ((a.Length > 2) )
                    {
                        xModule = a[2];
                    }
                }
            }
            string csRetVal = "";
            if (IsString(cDefault) )
            {
                csRetVal = (string)cDefault;
            }
            if ( ((!(a ==  null) ? a.Length : 0)  < 2) )
            {
                RetVal = csRetVal;
            }
            else {
                uint uiID = 0;
                if (IsNumeric(nStringID))
                {
                    uiID = (uint) nStringID;
                }
                if (uiID != 0)
                {
                    IntPtr pHandle;
                    // A third argument picks the module. A pointer is used as the handle, a string
                    // is resolved with GetModuleHandleW, and any other type yields no module.
                    // Without a third argument, GetModuleHandleW(null) gives the executable's own
                    // module.
                    if (((!(a ==  null) ? a.Length : 0) > 2) )
                    {
                        if (IsPtr(xModule) )
                        {
                            pHandle = new IntPtr((void*) xModule);
                        }
                        else if (IsString(xModule) )
                        {
                             pHandle = GetModuleHandleW((string)xModule);
                        }
                        else {
                            pHandle = IntPtr.Zero;
                        }
                    }
                    else {
                        pHandle = GetModuleHandleW(null);
                    }
                    // A zero handle, from a module name that is not loaded or an unsupported type,
                    // keeps the default.
                    if ((pHandle.ToInt64() > 0) )
                    {
                        var sBuff = new System.Text.StringBuilder(1024);
                        // LoadStringW returns the number of characters copied; 0 means there is no
                        // such string.
                        if (LoadStringW(pHandle, uiID, sBuff, sBuff.Capacity + 1) > 0)
                        {
                            csRetVal = sBuff.ToString();
                        }
                    }
                }
                RetVal = csRetVal;
            }
            return RetVal;
        }

        /// <summary>
        /// Returns the value of a RegistryString value in the CA-Visual Objects Runtime registry entry.
        /// </summary>
        /// <param name="cSubKey">This parameter allows you to specify an alternate registry key below the CA-Visual Objects Runtime registry entry ( if you are not using the registry key for your application.</param>
        /// <param name="cKeyName">This parameter allows you to specify the name of a Runtime registry entry you want to retrieve.</param>
        /// <returns>Returns the value of a RegistryString value in the CA-Visual Objects Runtime registry entry or an empty string, if the registry entry is not found.</returns>
        public static string QueryRTRegString(string cSubKey, string cKeyName)
        {
			string RetVal;
			string sSubKey="";
			// The current-user branch is read first. The local-machine branch is consulted only
			// when that yields nothing. An empty cSubKey reads the base key itself.
			sSubKey = @"HKEY_CURRENT_USER\Software\ComputerAssociates\CA-Visual Objects Applications";
			if (!string.IsNullOrEmpty(cSubKey))
			{
				sSubKey += @"\" + cSubKey;
			}
			var val = Microsoft.Win32.Registry.GetValue(sSubKey,cKeyName, null);
			if (val == null)
			{
				sSubKey = @"HKEY_LOCAL_MACHINE\Software\ComputerAssociates\CA-Visual Objects Applications";
				if (!string.IsNullOrEmpty(cSubKey))
				{
					sSubKey += @"\" + cSubKey;
				}
                // Only the local-machine read is guarded, and a failure there counts as not found.
                // An exception from the current-user read above propagates.
                try
                {
    				val = Microsoft.Win32.Registry.GetValue(sSubKey, cKeyName, null);
                }
                catch
                {
                }
				if (val == null)
				{
					val = "";
				}
			}
            // Non-string values come back as text; for example, a DWORD 5 becomes "5".
            RetVal  = Convert.ToString(val);
			return RetVal;
        }
        #region Methods
        /// <summary>
        /// Reads a field or property of oObject by name, ignoring case, for late-bound access.
        /// Fields are tried before properties. When neither is found, the object's NoIVarGet method
        /// gets the upper-cased name as a symbol, and error 16 is raised if that fails too. With
        /// isSelf set, non-public members can be read as well.
        /// </summary>
        internal static unsafe __Usual LateBoundGet(object oObject, string cName, bool isSelf)
        {
            __Usual RetVal = default(__Usual);
            Hashtable memberCache = null;
            PropertyInfo oPI = null;
            MethodInfo oMI = null;
            // Creates the shared per-type cache once. State 0 means not created, 2 means creation
            // in progress and 1 means done. Meeting 2 again on the same thread throws
            // StaticLocalInitException. The finally marks the flag done whether or not creation
            // got through.
            lock (IVarCacheInitFlag)
            {
                try
                {
                    if (IVarCacheInitFlag.State == 0)
                    {
                        IVarCacheInitFlag.State = 2;
                        FindClassCache = new Hashtable(100);
                    }
                    else if (IVarCacheInitFlag.State == 2)
                    {
                        throw new StaticLocalInitException();
                    }
                }
                finally
                {
                    IVarCacheInitFlag.State = 1;
                }
            }
            __IVarGetInfo ivarInfo;
            ConstructorInfo oCI;
            DynamicMethod oDM;
            ILGenerator oIL;
            Type t = oObject.GetType();
            // Self access may reach non-public members, so it never reads or fills the cache
            // shared with outside callers. A cached accessor would otherwise bypass the visibility
            // checks below.
            bool lUseCache = LbOptimizationsEnabled && ! isSelf;
            if (lUseCache)
            {
                // Cache layout is type, then a Hashtable from member name to compiled accessor.
                // Names are stored exactly as given, so differently cased spellings of one member
                // get separate entries. Failed lookups are never cached, so a miss repeats the
                // reflection search on every call.
                if (FindClassCache.ContainsKey(t))
                {
                    memberCache = (Hashtable) FindClassCache[t];
                    if (memberCache.ContainsKey(cName))
                    {
                        __IVarGetInfo cachedInfo = (__IVarGetInfo) memberCache[cName];
                        if (cachedInfo.oDelegate != null)
                        {
                            return cachedInfo.oDelegate(oObject, cachedInfo.oRetType);
                        }
                        if (SendHelper(oObject, "NoIVarGet", new __Usual[] {(__Usual) new __Symbol(cName.ToUpperInvariant())}, ref RetVal))
                        {
                            return RetVal;
                        }
                        throw Vulcan.Error.VOError(16u, !isSelf ? "IVarGet" : "IVarGetSelf", nameof(cName), 2, new __Array(new __Usual[] {cName}));
                    }
                }
                else
                {
                    memberCache = new Hashtable(10);
                    try
                    {
                        // Another thread may add the same type between ContainsKey and Add; the
                        // duplicate-key exception is ignored.
                        lock (FindClassCache) FindClassCache.Add(t, memberCache);
                    }
                    catch
                    {
                    }
                }
            }
            // Without DeclaredOnly, GetField also finds public fields inherited from base classes.
            FieldInfo oFI = t.GetField(cName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase | (isSelf ? BindingFlags.NonPublic : 0));
            if (oFI != null)
            {
                if (!IsFieldAccessible(oFI, isSelf) )
                {
                    throw Vulcan.Error.VOError(16u, !isSelf ? "IVarGet" : "IVarGetSelf", nameof(cName), 2, new __Array(new __Usual[] {cName}));
                }
                // Pointer-typed members are never compiled; they are read through reflection on
                // every call.
                if (lUseCache && !oFI.FieldType.IsPointer)
                {
                    ivarInfo = new __IVarGetInfo();
                    ivarInfo.oRetType = oFI.FieldType;
                    oCI = typeof(__Usual).GetConstructor(new Type[] {typeof(object), typeof(Type)});
                    // A dynamic method attached to the target's module can use a non-public type;
                    // for public types the runtime's own module is used.
                    oDM = new DynamicMethod("__LateBoundIVarGet_" + t.Name + ":" + cName, typeof(__Usual), new Type[] {typeof(object), typeof(Type)}, !t.IsNotPublic ? typeof(__Usual).Module : t.Module);
                    oIL = oDM.GetILGenerator();
                    oIL.Emit(OpCodes.Ldarg_0);
                    oIL.Emit(OpCodes.Ldfld, oFI);
                    // A __Usual field is returned as is. Any other value is boxed if it is a value
                    // type, then wrapped with new __Usual(object, Type), where the Type is the
                    // oRetType passed to the delegate.
                    if (oFI.FieldType != typeof(__Usual))
                    {
                        if (oFI.FieldType.IsPointer)
                        {
                            ivarInfo.oRetType = typeof(void *);
                        }
                        else if (oFI.FieldType.IsValueType)
                        {
                            oIL.Emit(OpCodes.Box, oFI.FieldType);
                        }
                        oIL.Emit(OpCodes.Ldarg_1);
                        oIL.Emit(OpCodes.Newobj, oCI);
                    }
                    oIL.Emit(OpCodes.Ret);
                    ivarInfo.oDelegate = (__IVarGetDelegate)oDM.CreateDelegate(typeof(__IVarGetDelegate));
                    try
                    {
                        // A duplicate from a concurrent insert is ignored; the accessor just built
                        // is still used for this call. The lock keeps two callers from writing the
                        // table at once.
                        lock (memberCache) memberCache.Add(cName, ivarInfo);
                    }
                    catch
                    {
                    }
                    RetVal = ivarInfo.oDelegate(oObject, ivarInfo.oRetType);
                }
                else
                    RetVal = new __Usual(oFI.GetValue(oObject), oFI.FieldType);
            }
            else
            {
                // The search goes one type at a time with DeclaredOnly, so a name redeclared in a
                // subclass resolves to the subclass's readable property. EmptyTypes limits the
                // search to properties without index parameters. After the loop, t is the
                // declaring type, not the object's type.
                while (t != null)
                {
                    oPI = t.GetProperty(cName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.IgnoreCase  | (isSelf ? BindingFlags.NonPublic : 0),
                                        null, null, System.Type.EmptyTypes, null);
                    if (oPI == null || ! oPI.CanRead)
                    {
                        t = t.BaseType;
                        oPI = null;
                    }
                    else
                        break;
                }
                if (oPI != null)
                    oMI = oPI.GetGetMethod(true);
                if (oPI == null || ! oPI.CanRead)
                {
                    if (!SendHelper(oObject, "NoIVarGet", new __Usual[] {(__Usual) new __Symbol(cName.ToUpperInvariant())}, ref RetVal))
                        throw Vulcan.Error.VOError(16u, !isSelf ? "IVarGet" : "IVarGetSelf", nameof(cName), 2, new __Array(new __Usual[] {cName}));
                }
                else
                {
                    if (!oMI.IsPublic && !isSelf)
                        throw Vulcan.Error.VOError(16u, !isSelf ? "IVarGet" : "IVarGetSelf", nameof(cName), 2, new __Array(new __Usual[] {cName}));
                    if (lUseCache && !oMI.ReturnType.IsPointer)
                    {
                        ivarInfo = new __IVarGetInfo();
                        ivarInfo.oRetType = oMI.ReturnType;
                        oCI = typeof(__Usual).GetConstructor(new Type[] {typeof(object), typeof(Type)});
                        oDM = new DynamicMethod("__LateBoundAccess_" + t.Name + ":" + cName, typeof(__Usual), new Type[] {typeof(object), typeof(Type)}, !t.IsNotPublic ? typeof(__Usual).Module : t.Module);
                        oIL = oDM.GetILGenerator();
                        oIL.Emit(OpCodes.Ldarg_0);
                        oIL.Emit(OpCodes.Call, oMI);
                        if (oMI.ReturnType != typeof(__Usual))
                        {
                            if (oMI.ReturnType.IsValueType)
                                oIL.Emit(OpCodes.Box, oMI.ReturnType);
                            oIL.Emit(OpCodes.Ldarg_1);
                            oIL.Emit(OpCodes.Newobj, oCI);
                        }
                        oIL.Emit(OpCodes.Ret);
                        ivarInfo.oDelegate = (__IVarGetDelegate) oDM.CreateDelegate(typeof(__IVarGetDelegate));
                        try
                        {
                            lock (memberCache) memberCache.Add(cName, ivarInfo);
                        }
                        catch
                        {
                        }
                        RetVal = ivarInfo.oDelegate(oObject, ivarInfo.oRetType);
                    }
                    else
                        RetVal = new __Usual(oPI.GetValue(oObject, null), oPI.PropertyType);
                }
            }
            return RetVal;
        }
        #endregion

        /// <summary>
        /// Convert a number to an integer.
        /// </summary>
        /// <exception cref="Vulcan.Error">A run-time error is thrown if the function fails and a user-defined ERROR block is assigned.</exception>
        /// <returns>Returns a value of the type DWORD, which is an integer.</returns>
        public static __Usual  Integer(__Usual nValue )
        {
            __Usual RetVal;
            // Integers are returned unchanged. Floats are truncated toward zero, so 2.7 gives 2
            // and -2.7 gives -2. Zero and NaN both give 0, since neither comparison holds for
            // them.
            if (nValue.IsInteger)
            {
                RetVal = nValue;
            }
            else if (nValue.IsFloat)
            {
                double nFloat = (double) nValue;
                if (nFloat > 0)
                {
                    RetVal = Floor(nValue);
                }
                else if (nFloat < 0)
                {
                    RetVal = Ceil(nValue);
                }
                else
                {
                    RetVal = 0;
                }
            }
            else
            {
                throw Vulcan.Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:INTEGER", "nValue", 1, SR.GetString("ArgNotNumeric"), new __Array(new __Usual[] {nValue}));
            }
            return RetVal;
        }

        public static string Multi2Wide(string cStr)
        {
            string retString = cStr;
            return retString; 
        }

        /// <summary>
        /// Set and/or query the current value of any of the five literals.
        /// </summary>
        /// <param name="nOrdinal">Literal to query or modify. The first two literals are used when displaying logical values and the last two are used like GUI labels.</param>
        /// <param name="cNew">New value to use for the literal. The first four literals are limited to a length of three characters. The new string value will be truncated if  longer strings are used. The first parameter must be between SM_SHORTTRUE (1) and SM_LITERAL to set the literal value.</param>
        /// <param name="lSetDefault">If cNew is specified, this parameter specifies whether or not cNew should also be used when the literal is reset with <see cref="VulcanRTFuncs.Functions.MemoLine">MemoLine()</see>. .F. is the default.</param>
        /// <exception cref="Vulcan.Error">A run-time error is thrown if the function fails and a user-defined ERROR block is assigned.</exception>
        /// <returns>Returns the current literal if no new value is specified.</returns>
        [ClipperCallingConvention( new string[]{"nOrdinal","cNew","lSetDefault"} )]
        public static __Usual SetLiteral(params __Usual[] a)
        {
            __Usual RetVal;
            __Usual nOrdinal = default(__Usual), cNew = default(__Usual), lSetDefault = default(__Usual);
            if ((a != null && a.Length > 0) )
            {
                nOrdinal = a[0];
                if ((a.Length > 1) )
                {
                    cNew = a[1];
                    if ((a.Length > 2) )
                    {
                        lSetDefault = a[2];
                    }
                }
            }
            string cRet = "";
            // Both blocks follow the same 0/2/1 static-local protocol as the cache flag in
            // LateBoundGet, so the table and its init flag are created once.
            lock (CopyInitFlag)
            {
                try
                {
                    if (CopyInitFlag.State == 0)
                    {
                        CopyInitFlag.State = 2;
                        LiteralArray = new __Array(new __Usual[0]);
                    }
                    else if (CopyInitFlag.State == 2)
                    {
                        throw new StaticLocalInitException();
                    }
                }
                finally
                {
                    CopyInitFlag.State = 1;
                }
            }
            lock (ColorInit)
            {
                try
                {
                    if (ColorInit.State == 0)
                    {
                        ColorInit.State = 2;
                        LiteralInitialized = false;
                    }
                    else if (ColorInit.State == 2)
                    {
                        throw new StaticLocalInitException();
                    }
                }
                finally
                {
                    ColorInit.State = 1;
                }
            }
            // First use fills the ten-slot table with eight localized strings; slots 9 and 10 are
            // not filled here.
            if (!LiteralInitialized)
            {
                LiteralArray = ArrayNew(10);
                LiteralArray.__SetElement(__CavoStr((uint)VOStringResources.RT_MSG_SHORT_TRUE), 0);
                LiteralArray.__SetElement(__CavoStr((uint)VOStringResources.RT_MSG_SHORT_FALSE), 1);
                LiteralArray.__SetElement(__CavoStr((uint)VOStringResources.RT_MSG_LONG_TRUE), 2);
                LiteralArray.__SetElement(__CavoStr((uint)VOStringResources.RT_MSG_LONG_FALSE), 3);
                LiteralArray.__SetElement(__CavoStr((uint)VOStringResources.RT_MSG_SHORT_YES), 4);
                LiteralArray.__SetElement(__CavoStr((uint)VOStringResources.RT_MSG_SHORT_NO), 5);
                LiteralArray.__SetElement(__CavoStr((uint)VOStringResources.RT_MSG_LONG_YES), 6);
                LiteralArray.__SetElement(__CavoStr((uint)VOStringResources.RT_MSG_LONG_NO), 7);
                LiteralInitialized = true;
            }
            if (!IsNumeric(nOrdinal) )
            {
                RetVal = "" ;
            }
            else {
                if (!IsLogic(lSetDefault) )
                {
                    lSetDefault = false;
                }
                // nOrdinal counts from RT_MSG_LITERAL, so RT_MSG_LITERAL + 1 selects slot 1 and
                // RT_MSG_LITERAL + 10 selects slot 10. Any other number returns "".
                int nLiteral = (int) (nOrdinal - new __Usual((object) VOStringResources.RT_MSG_LITERAL));
                if (nLiteral > 0 && nLiteral <= 10)
                {
                    // The value from before any change is what gets returned.
                    cRet = (string)LiteralArray.__GetElement(nLiteral-1);
                    if (IsNil(cNew))
                    {
                        // With no new value, a true lSetDefault still writes, storing NIL in the
                        // slot.
                        if ((bool) lSetDefault )
                        {
                            LiteralArray.__SetElement(cNew, nLiteral-1);
                        }
                    }
                    else
                    {
                        LiteralArray.__SetElement(cNew, nLiteral-1);
                    }
                }
                else
                {
                    cRet = "";
                }
                RetVal = (__Usual)cRet;
            }
            return RetVal;
        }

        /// <summary>
        /// Set the locate condition for the current work area.
        /// </summary>
        /// <param name="uCob">Code block to assign as the locate condition.</param>
        /// <returns>.T. if the function is successful; otherwise .F. .</returns>
        public static bool VODBSetLocate(Codeblock uCob)
        {
            bool RetVal = default(bool);
            RDD.RDDBase oRDD = CurrentWorkareaOrFail ("VULCANRTFUNCS.FUNCTIONS:VODBSETLOCATE");
            if (oRDD == null)
            {
                return RetVal;
            }
            // The current scope is read first, so only the FOR condition changes and the other
            // scope settings are written back unchanged.
            RDD.DBSCOPEINFO scopeInfo = new RDD.DBSCOPEINFO();
            oRDD.GetScope(scopeInfo);
            scopeInfo.itmCobFor = uCob;
            IntPtr dummy = IntPtr.Zero;
            RetVal = oRDD.SetScope(scopeInfo, ref dummy);
            return RetVal;
        }
    }
}
