/*
 * Collects runtime helpers that share one partial class: exporting the current work area to an SDF
 * text file, search-and-replace in strings, number and character formatting, and small wrappers
 * over work areas, arrays and reflection. DBCopySDF saves the current error block and ANSI setting
 * before it starts and restores both when it finishes. It selects areas in a fixed order so that
 * DBCreate, DBTrans and DBCloseArea each act on the intended area. Many members read or change
 * global runtime state: Digits, Epoch, ErrInfo and NoMethod in Vulcan.Runtime.State, and the
 * selected work area. StrTran works out the length of its result first and then fills a pre-sized
 * buffer by index.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;
using Vulcan;
using Vulcan.Internal;
using Vulcan.RDD;

namespace VulcanRTFuncs
{
    public sealed partial class Functions
    {
        /// <summary>
        /// Copies the current work area into a new SDF text file. Arguments are positional under
        /// the Clipper convention, so callers may leave off any trailing ones. The result is the
        /// value DBTrans returned, and it stays false if the copy never ran.
        /// </summary>
        [ClipperCallingConvention(new string[] { "cFile", "acFields", "cbForCondition", "cbWhileCondition", "nNext", "nRecord", "lRest" })]
        public static bool DBCopySDF(params __Usual[] a)
        {
            // Each parameter stays default (NIL) unless the call passed at least that many
            // arguments. The nested checks read a[0] to a[6] in order and stop at the first
            // missing one.
            __Usual cFile = default, aFields = default, cbForCondition = default, cbWhileCondition = default, nNext = default, nRecord = default, lRest = default;
            if ((a != null) && (a.Length > 0))
            {
                cFile = a[0];
                if (a.Length > 1)
                {
                    aFields = a[1];
                    if (a.Length > 2)
                    {
                        cbForCondition = a[2];
                        if (a.Length > 3)
                        {
                            cbWhileCondition = a[3];
                            if (a.Length > 4)
                            {
                                nNext = a[4];
                                if (a.Length > 5)
                                {
                                    nRecord = a[5];
                                    if (a.Length > 6)
                                    {
                                        lRest = a[6];
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // nTargetArea starts at 0 and only becomes non-zero once VODBSelect has run after the
            // target was created. The catch block relies on this to decide whether a target area
            // needs closing.
            uint nSourceArea, nTargetArea = 0, nDot;
            __Array aFS;
            bool lCopied = false;
            __Usual uError, uOldErrorBlock;
            string cTargetAlias = "";
            // The ANSI setting in force before the copy is kept so that it can be restored after
            // both the normal path and the error path.
            bool lAnsiOld = SetAnsi();
            // get the current area
            nSourceArea = VODBGetSelect();
            // The previous error block is kept in uOldErrorBlock while the copy runs. It is put
            // back near the end, and any error caught below is passed to it.
            uOldErrorBlock = (__Usual)__ErrorBlockNoWarning((Codeblock)new Codeblocks.BreakBlock());

            try
            {
                // Marks the start of a guarded sequence. The matching exit sits in the finally
                // block, so it runs even when an exception leaves the inner block.
                Vulcan.Internal.CompilerServices.EnterBeginSequence();
                try
                {
                    // The area must be in use.
                    if (!Used())
                    {
                        // ToSequenceException turns the error value into something that can be
                        // thrown, so the catch block below receives it like any other failure.
                        throw ToSequenceException(BuildDbCommandError());
                    }

                    // Read the file structure.
                    aFS = __DBFLEDIT(DBStruct(), (__Array)aFields, null);
                    // Check the field structure.
                    if (Empty((__Usual)aFS))
                    {
                        throw ToSequenceException(BuildArgError(5u, 2u));
                    }
                    // Check the filename.
                    if (Empty(cFile))
                    {
                        throw ToSequenceException(BuildArgError(7u, 1u));
                    }
                    // Add the file extension.
                    nDot = At(".", (string)cFile);
                    // At returns 0 when there is no dot, and Empty(0) is true, so "EXPORT" becomes
                    // "EXPORT.TXT" while "DATA.CSV" keeps its name. Any dot counts, including one
                    // in a directory name, so "C:\DIR.X\EXPORT" gets no extension.
                    if (Empty((__Usual)nDot))
                    {
                        cFile += (__Usual)".TXT";
                    }
                    // Add an alias for the TargetArea.
                    cTargetAlias = __UniqueAlias((string)cFile);
                    // The ANSI flag is read here, while the source area is still selected, before
                    // DBCreate changes the current area.
                    bool lTableAnsi = (bool)DBInfo(new __Usual[] { (__Usual)(int)Vulcan.RDD.DBInfo.DBI_ISANSI });
                    // Create the target file.
                    DBCreate(new __Usual[] { cFile, (__Usual)aFS, (__Usual)"SDF", (__Usual)true, (__Usual)cTargetAlias });

                    // If the global setting is off but the source table is ANSI, ANSI is turned on
                    // for the copy. SetAnsi(lAnsiOld) after the sequence turns it back off.
                    if (!lAnsiOld && lTableAnsi)
                    {
                        SetAnsi(true);
                    }

                    // Reselects the source area. nTargetArea receives the area that was current after
                    // DBCreate, and DBTrans copies into it.
                    VODBSelect(nSourceArea, ref nTargetArea);
                    // Copies from the reselected source area into nTargetArea. The field list and
                    // the for, while, next, record and rest scope arguments are passed on
                    // unchanged.
                    lCopied = DBTrans(new __Usual[] { (__Usual)nTargetArea, (__Usual)aFS, cbForCondition, cbWhileCondition, nNext, nRecord, lRest });
                    // DBCloseArea closes the current area, so the target is selected before the
                    // close and the source is selected again afterwards. Doing this in another
                    // order would close the source table.
                    VODBSetSelect((int)nTargetArea);
                    DBCloseArea();
                    VODBSetSelect((int)nSourceArea);
                }
                finally
                {
                    Vulcan.Internal.CompilerServices.ExitBeginSequence();
                }
            }
            catch (Exception ex)
            {
                // Brings every caught object to one form. The value inside a
                // RuntimeWrappedException is unwrapped, the value thrown through
                // ToSequenceException is taken from VulcanWrappedException, and any other
                // exception that is not a Vulcan.Error is wrapped into one.
                object oError = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                if (oError is VulcanWrappedException)
                {
                    oError = ((VulcanWrappedException)oError).value;
                }
                else if (!(oError is Vulcan.Error) && oError is Exception)
                {
                    oError = Vulcan.Error._WrapRawException((Exception)oError);
                }
                // The error object is cast to Vulcan.Error so that its FuncSym names this
                // function.
                uError = new __Usual(oError);
                ((Vulcan.Error)__Usual.ToObject(uError)).FuncSym = new __Symbol("DBCOPYSDF");
                // As on the normal path, the target area is closed and the source selected again.
                if (nTargetArea != 0)
                {
                    VODBSetSelect((int)nTargetArea);
                    DBCloseArea();
                }
                VODBSetSelect((int)nSourceArea);
                // The error goes to the caller's error block, and whatever that block returns is
                // ignored. lCopied keeps the value it had when the failure happened.
                Eval(uOldErrorBlock, new __Usual[] { uError });
            }

            // Runs on both the normal path and the handled-error path, putting back the error
            // block and ANSI setting saved at the start.
            __ErrorBlockNoWarning((Codeblock)uOldErrorBlock);
            SetAnsi(lAnsiOld);

            return lCopied;
        }

        /// <summary>
        /// Exceptions are returned as they are. Any other error value is wrapped in
        /// VulcanWrappedException so it can be thrown, and the catch in DBCopySDF takes it back out
        /// through .value.
        /// </summary>
        private static Exception ToSequenceException(__Usual uError)
        {
            object oError = __Usual.ToObject(uError);
            if (!(oError is Exception))
            {
                oError = new VulcanWrappedException(oError);
            }
            return (Exception)oError;
        }

        public static bool IsLong(__Usual u)
        {
            return u.IsLong;
        }

        /// <summary>
        /// Counts the seconds since midnight, with the milliseconds added as a fraction rounded to
        /// two decimals. For example, 13:05:07.456 gives 47107 + 0.46 = 47107.46.
        /// </summary>
        public static double Seconds()
        {
            DateTime Now = DateTime.Now;
            return (double)((__Usual)(3600 * Now.Hour + 60 * Now.Minute + Now.Second) + Round((__Usual)((__VOFloat)Now.Millisecond / new __VOFloat(1000d, 0, 1)), 2));
        }

        /// <summary>
        /// Formats the number using the global Digits setting instead of a width given by the
        /// caller. The one-argument StrZero relies on this.
        /// </summary>
        public static string Str1(__VOFloat nNumber)
        {
            return FormatWithDigits(nNumber, Vulcan.Runtime.State.Digits);
        }

        #region Record Functions
        /// <summary>
        /// Reports whether the current record buffer is blank. It returns false when no table is in
        /// use and true when every byte after the first is a space.
        /// </summary>
        public static bool EmptyRecord()
        {
            bool lEmpty = false;

            // If the area isn't used there is no meaningful answer.
            if (Used())
            {
                int nLen;
                byte[] aRec;

                aRec = VODBRecordGet();
                nLen = aRec.Length;
                lEmpty = true;
                // The index is 1-based and starts at 2, so aRec[0] is never checked. The loop
                // stops at the first byte that is not a space. A one-byte record counts as empty.
                int i = 2;
                while ((i <= nLen) && lEmpty)
                {
                    lEmpty = (aRec[i - 1] == (byte)' ');
                    i++;
                }
            }

            return lEmpty;
        }
        #endregion

        #region DB* Functions
        public static bool DBCloseArea()
        {
            return VODBCloseArea();
        }
        #endregion

        #region Macro Functions
        /// <summary>
        /// Marked obsolete as an error, so calls to it fail to compile. The body only returns NIL.
        /// </summary>
        [Obsolete("'MemVarGet()' is not supported", true)]
        public static __Usual MemVarGet(string cVar)
        {
            return __Usual._NIL;
        }
        #endregion

        /// <summary>
        /// Returns the argnum-th argument, counting from 1, so argnum 2 returns args[1]. An argnum
        /// of 0 throws. An argnum past the end, or a null args, returns NIL.
        /// </summary>
        [DebuggerStepThrough]
        [Obsolete("__GetFParam__ is for internal use only, use _GetFParam()", false)]
        public static __Usual __GetFParam__(uint argnum, __Usual[] args)
        {
            // <exception cref="Vulcan.Error">The function parameter does not exist.</exception>
            if (argnum == 0)
            {
                throw new Vulcan.Error();
            }
            __Usual result = default;
            if ((args != null) && (argnum <= (uint)args.Length))
            {
                result = args[(int)argnum - 1];
            }
            return result;
        }

        /// <summary>
        /// Returns the global NoMethod name, with null turned into an empty string, so callers
        /// never get null.
        /// </summary>
        public static string NoMethod()
        {
            string cNoMethod = String.Empty;
            cNoMethod = Vulcan.Runtime.State.NoMethod;
            if (cNoMethod == null)
            {
                cNoMethod = String.Empty;
            }
            return cNoMethod;
        }

        #region Picture Functions
        /// <summary>
        /// Same as the four-argument overload, with the last argument set to false.
        /// </summary>
        public static unsafe bool ShowBitmap(void* hWnd, string cFileName, string cTitle)
        {
            return ShowBitmap(hWnd, cFileName, cTitle, false);
        }
        #endregion

        #region RDD
        /// <summary>
        /// Moves the current work area to a record. A numeric argument is taken as a record number,
        /// and anything else is passed as a record identity to GoToId. The result is false when
        /// there is no current work area or when the argument is NIL. For NIL, error details are
        /// also recorded through SetErrorInfo.
        /// </summary>
        public static bool VODBGoTo(__Usual uRecID)
        {
            bool lResult = false;
            RDDBase oRDD = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBGOTO");
            if (oRDD != null)
            {
                if (IsNil(uRecID))
                {
                    SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBGOTO", 1003u, "uRecID", 1u, new __Array(new __Usual[] { __Usual._NIL }));
                }
                else
                {
                    // Locks the RDD object so the move does not overlap other code that locks the
                    // same work area, such as VODBUnlockAll.
                    lock (oRDD)
                    {
                        if (IsNumeric(uRecID))
                        {
                            // goto # recNo
                            lResult = oRDD.GoTo((uint)uRecID);
                        }
                        else
                        {
                            // Goto IDENTITY
                            lResult = oRDD.GoToId(__Usual.ToObject(uRecID));
                        }
                    }
                }
            }

            return lResult;
        }

        /// <summary>
        /// Same as AtC, under another name.
        /// </summary>
        public static uint AtC2(string cSearch, string cTarget)
        {
            return AtC(cSearch, cTarget);
        }

        /// <summary>
        /// Does nothing. The Obsolete attribute warns callers but still lets them compile.
        /// </summary>
        [Obsolete("'DynUnlock()' is not supported and has no effect")]
        public static void DynUnLock()
        {
            return;
        }

        /// <summary>
        /// Turns a drive string into a root path and changes to it. The result is true when
        /// DirChange returns 0. On Windows, "C" and "C:" both become "C:\", and "C:\" is left as it
        /// is. An empty string throws, because the last character is read first.
        /// </summary>
        public static bool DiskChange(string c)
        {
            if (c[c.Length - 1] == Path.VolumeSeparatorChar)
            {
                c += Path.DirectorySeparatorChar.ToString();
            }
            if (c[c.Length - 1] != Path.DirectorySeparatorChar)
            {
                c += Path.VolumeSeparatorChar.ToString() + Path.DirectorySeparatorChar.ToString();
            }
            return DirChange(c) == 0;
        }
        #endregion

        // SQLRDD Functions
        public static bool VODBClearLocate()
        {
            bool lResult = false;
            RDDBase oRDD = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBCLEARLOCATE");
            if (oRDD != null)
            {
                lResult = oRDD.ClearScope(IntPtr.Zero);
            }
            return lResult;
        }

        /// <summary>
        /// Picks every other character. With even set, it takes indexes 1, 3, 5 and so on;
        /// otherwise 0, 2, 4. For example, "abcdef" gives "bdf" when even is true and "ace" when it
        /// is false.
        /// </summary>
        internal static string AlternateChars(string c, bool even)
        {
            int nLen = c.Length;
            StringBuilder sb = new StringBuilder(nLen / 2);
            int i = even ? 1 : 0;
            while (i < nLen)
            {
                sb.Append(c[i]);
                i += 2;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Stores a new epoch and returns the old one. EpochYear and EpochCent are only
        /// recalculated below 7800. For example, 1950 gives EpochYear 50 and EpochCent (19+1)*100 =
        /// 2000. Values of 7800 or more leave those two fields as they were.
        /// </summary>
        public static uint SetEpoch(uint uiEpoch)
        {
            uint dwOldEpoch;
            dwOldEpoch = Vulcan.Runtime.State.Epoch;
            Vulcan.Runtime.State.Epoch = uiEpoch;
            if (uiEpoch < 7800)
            {
                Vulcan.Runtime.State.EpochYear = uiEpoch % 100;
                Vulcan.Runtime.State.EpochCent = (uiEpoch / 100 + 1) * 100;
            }
            return dwOldEpoch;
        }

        /// <summary>
        /// Returns the current epoch without changing it.
        /// </summary>
        public static uint SetEpoch()
        {
            return Vulcan.Runtime.State.Epoch;
        }

        #region MimeType
        /// <summary>
        /// Looks up the content type registered for a file extension under HKEY_CLASSES_ROOT. RAt2
        /// gives the 1-based position of the last dot, and SubStr keeps the dot, so "report.pdf"
        /// looks up ".pdf". A name with no dot is used whole as the key. A missing key or value
        /// gives an empty string.
        /// </summary>
        public static string GetMimeType(string sFileName)
        {
            // get mime type for a given file. It uses the extension to look up the mime type in the registry and returns the mimetype
            string cMimeType = "";
            uint dwPos = RAt2(".", sFileName);
            if (dwPos != 0)
            {
                cMimeType = SubStr(new __Usual[] { (__Usual)sFileName, (__Usual)dwPos });
            }
            else
            {
                cMimeType = sFileName;
            }
            return (Microsoft.Win32.Registry.GetValue("HKEY_CLASSES_ROOT\\" + cMimeType, "Content Type", "") ?? "").ToString();
        }
        #endregion

        /// <summary>
        /// A NIL or missing index name clears the order list. Otherwise the named index is added
        /// with the optional order.
        /// </summary>
        [ClipperCallingConvention(new string[] { "cIndex", "uOrder" })]
        public static bool DBSetIndex(params __Usual[] a)
        {
            __Usual cIndex = default, uOrder = default;
            if (a != null && a.Length > 0)
            {
                cIndex = a[0];
                if (a.Length > 1)
                {
                    uOrder = a[1];
                }
            }
            if (IsNil(cIndex))
            {
                return OrdListClear(new __Usual[0]);
            }
            else
            {
                return OrdListAdd(new __Usual[] { cIndex, uOrder });
            }
        }

        #region reflection
        /// <summary>
        /// Returns how many entries ClassList returns.
        /// </summary>
        public static uint ClassCount()
        {
            return (uint)ClassList().Count;
        }
        #endregion

        /// <summary>
        /// Puts the sublanguage above bit 10 and the primary language in the low bits. For example,
        /// p = 0x09 and s = 0x01 give 0x0409. Bits shifted above 16 are lost when the value is cast
        /// to ushort.
        /// </summary>
        public static ushort MAKELANGID(ushort p, ushort s)
        {
            return (ushort)((s << 10) | p);
        }

        /// <summary>
        /// Clears the shared ErrInfo object and fills it with fixed values for the subsystem,
        /// severity and codes. Any fields set earlier are lost, and only the function name changes
        /// from call to call.
        /// </summary>
        internal static void SetErrorInfo(string funcName)
        {
            Vulcan.Runtime.ErrorInfo ei = Vulcan.Runtime.State.ErrInfo;
            ei.Clear();
            ei.SubSystem = "DBCMD";
            ei.Severity = 2u;
            ei.GenCode = 35u;
            ei.SubCode = 1050u;
            ei.FuncSym = funcName;
        }

        /// <summary>
        /// Replaces each character below 256 with 255 minus its code, so 'A' (65) becomes 190.
        /// Characters from 256 up are left as they are. Applying it twice gives back the original
        /// string, and the length never changes.
        /// </summary>
        internal static string ComplementChars(string s)
        {
            StringBuilder sb = new StringBuilder(s);
            int l = s.Length - 1;
            for (int i = 0; i <= l; i++)
            {
                if (sb[i] < 256)
                {
                    sb[i] = (char)(255 - sb[i]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the codeblock held in u, or null if u holds anything else, so callers can test
        /// for null instead of checking the type first.
        /// </summary>
        internal static Codeblock AsCodeblock(__Usual u)
        {
            Codeblock result;
            if (u.IsCodeBlock)
            {
                result = (Codeblock)u;
            }
            else
            {
                result = null;
            }
            return result;
        }

        internal static bool IsCodeblockValid(RDDBase db, Codeblock forCondition)
        {
            bool lRet = true;

            return lRet;
        }

        #region Str Functions
        /// <summary>
        /// Throws a DataTypeError for any value that is not numeric. Otherwise it formats the
        /// number with Str1, using the global Digits width, and passes the text to __StrZero.
        /// </summary>
        public static string StrZero(__Usual nNumber)
        {
            if (!nNumber.IsNumeric)
            {
                throw Vulcan.Error.DataTypeError("StrZero", "nNumber", 1u, new __Array(new __Usual[] { nNumber }));
            }
            return __StrZero(Str1((__VOFloat)nNumber));
        }

        /// <summary>
        /// Same as the one-argument form, but the width comes from nLength and is formatted by Str.
        /// </summary>
        public static string StrZero(__Usual nNumber, int nLength)
        {
            if (!nNumber.IsNumeric)
            {
                throw Vulcan.Error.DataTypeError("StrZero", "nNumber", 1u, new __Array(new __Usual[] { nNumber }));
            }
            return __StrZero(Str(new __Usual[] { nNumber, (__Usual)nLength }));
        }

        /// <summary>
        /// Same again, with both the width and the number of decimals passed to Str.
        /// </summary>
        public static string StrZero(__Usual nNumber, int nLength, int nDecimals)
        {
            if (!nNumber.IsNumeric)
            {
                throw Vulcan.Error.DataTypeError("StrZero", "nNumber", 1u, new __Array(new __Usual[] { nNumber }));
            }
            return __StrZero(Str(new __Usual[] { nNumber, (__Usual)nLength, (__Usual)nDecimals }));
        }
        #endregion

        #region AT... Functions
        /// <summary>
        /// Looks for an exact match, with soft seek turned off.
        /// </summary>
        public static __Usual ATranslate(__Array aLookupTable, __Usual uValue)
        {
            return ATranslate(aLookupTable, uValue, false);
        }

        /// <summary>
        /// Each row of the table is a {key, value} pair, and the first row must itself be an array,
        /// or an error is thrown. The result is the value of the first matching row, or NIL if no
        /// row matches.
        /// </summary>
        public static __Usual ATranslate(__Array aLookupTable, __Usual uValue, bool lSoftSeek)
        {
            __Usual uResult = default;
            if (!IsArray((__Usual)aLookupTable) || !IsArray(aLookupTable.__GetElement(0)))
            {
                throw new Vulcan.Error(1u, "aLookupTable", SR.GetString("ATranslate1"));
            }
            int nUpper;
            nUpper = aLookupTable.Count;

            // Soft seek takes the first row, in table order, whose key is greater than or equal to
            // uValue. For example, with {{10,"a"},{20,"b"}}, a value of 15 gives "b", while an
            // exact search gives NIL.
            if (lSoftSeek)
            {
                int i = 1;
                while (i <= nUpper)
                {
                    if (aLookupTable.__GetElement(new int[] { i - 1, 0 }) >= uValue)
                    {
                        uResult = aLookupTable.__GetElement(new int[] { i - 1, 1 });
                        break;
                    }
                    i++;
                }
            }
            else
            {
                int i = 1;
                while (i <= nUpper)
                {
                    // An exact search compares keys with __InexactEquals and stops at the first
                    // row that passes.
                    if (__Usual.__InexactEquals(aLookupTable.__GetElement(new int[] { i - 1, 0 }), uValue))
                    {
                        uResult = aLookupTable.__GetElement(new int[] { i - 1, 1 });
                        break;
                    }
                    i++;
                }
            }

            return uResult;
        }
        #endregion

        /// <summary>
        /// A negative iDec keeps the float's current decimals. A negative iLen sets the width to
        /// the length of the trimmed text of the value, using the float's own digits or, if those
        /// are negative, the global Digits.
        /// </summary>
        public static __VOFloat FloatFormat(__VOFloat f, int iLen, int iDec)
        {
            if (iDec < 0)
            {
                iDec = f.Decimals;
            }
            if (iLen < 0)
            {
                iLen = NTrim((__Usual)new __VOFloat(f.Value, f.Digits >= 0 ? f.Digits : Vulcan.Runtime.State.Digits, iDec)).Length;
            }
            else if (iDec != 0 && iLen != 0 && iLen < iDec + 2)
            {
                iLen = iDec + 2;
            }
            f.Decimals = iDec;
            f.Digits = iLen;
            return f;
        }

        /// <summary>
        /// Builds an int from the low byte of each of the first four characters, using
        /// BitConverter's byte order, which is the machine's own. On a little-endian machine,
        /// "\x01\0\0\0" gives 1. Strings shorter than four characters give 0, and characters after
        /// the fourth are ignored.
        /// </summary>
        public static int Bin2L(string c)
        {
            int n = 0;
            if (c.Length >= 4)
            {
                byte[] arr = new byte[4];
                arr[0] = (byte)(c[0] & 0xFF);
                arr[1] = (byte)(c[1] & 0xFF);
                arr[2] = (byte)(c[2] & 0xFF);
                arr[3] = (byte)(c[3] & 0xFF);
                n = BitConverter.ToInt32(arr, 0);
            }
            return n;
        }

        #region Reflection
        /// <summary>
        /// True only when a property with that name is found on the object and has a setter. A null
        /// object or an empty name gives false without a lookup.
        /// </summary>
        public static bool IsAssign(object oObject, string cName)
        {
            // returns true if property found on object
            System.Reflection.PropertyInfo oProperty = null;
            if (oObject != null && !String.IsNullOrEmpty(cName))
            {
                oProperty = FindProperty(oObject, cName, false);
            }
            return oProperty != null && oProperty.CanWrite;
        }
        #endregion

        #region Len
        public static uint Len(__Array a)
        {
            return (uint)a.Count;
        }

        /// <summary>
        /// A null or empty string has length 0.
        /// </summary>
        public static uint Len(string s)
        {
            uint dwLen = 0;
            if (!String.IsNullOrEmpty(s))
            {
                dwLen = (uint)s.Length;
            }
            return dwLen;
        }

        /// <summary>
        /// Arrays give their element count and strings their length. Any other type, including NIL,
        /// throws a DataTypeError.
        /// </summary>
        public static uint Len(__Usual uValue)
        {
            if (uValue.IsArray)
            {
                return (uint)((__Array)uValue).Count;
            }
            else if (uValue.IsString)
            {
                return (uint)((string)uValue).Length;
            }
            throw Vulcan.Error.DataTypeError("VULCANRTFUNCS.FUNCTIONS:LEN", "uValue", 1u, new __Array(new __Usual[] { uValue }));
        }
        #endregion

        #region VO Replacement Functions for FoxTool
        /// <summary>
        /// Goes through work areas 1 to MaxWorkareas and collects the driver name of each open
        /// area. Each name appears once, in the order it was first seen, so two areas on one driver
        /// and one on another give a two-element array.
        /// </summary>
        public static string[] VODBRDDList()
        {
            // This function returns a string[] of the RDD names in use.  The VO equivalent was much more useful but requrie a pointer.
            ArrayList rddList = new ArrayList();
            for (uint dwArea = 1; dwArea <= RDDBase.MaxWorkareas; dwArea++)
            {
                RDDBase oRDD = RDDBase.GetArea(dwArea);
                if (oRDD != null)
                {
                    string cRDDName = "";
                    oRDD.SysName(ref cRDDName);
                    if (rddList.IndexOf(cRDDName) == -1)
                    {
                        rddList.Add(cRDDName);
                    }
                }
            }
            return (string[])rddList.ToArray(typeof(string));
        }

        /// <summary>
        /// Marked obsolete as an error, so calls fail to compile. The body only returns false.
        /// </summary>
        [Obsolete("VODBRDDList( strucRDDList, kRDDType ) is not supported, use VODBRDDList() with no arguments to obtain an array of strings listing the RDDs currently in use", true)]
        public static bool VODBRDDList(_RDDLIST rddList, uint nRDDType)
        {
            return false;
        }
        #endregion

        /// <summary>
        /// Counts lines as 1 plus the number of carriage returns, and gives 0 for null or empty
        /// text. For example, "a\r\nb" gives 2 and "a\r" gives 2, while "a\nb" gives 1, because
        /// line feeds on their own are not counted.
        /// </summary>
        public static uint MemLines(string c)
        {
            int nLen;
            int i = 0;
            uint nLines = 0;
            if (!String.IsNullOrEmpty(c))
            {
                nLen = c.Length;
                nLines = 1;
                while (i < nLen)
                {
                    if (c[i++] == '\r')
                    {
                        nLines++;
                    }
                }
            }
            return nLines;
        }

        #region Errorsys
        /// <summary>
        /// Always throws an error built from ptrError and never returns normally.
        /// </summary>
        public static __Usual ErrorExec(Vulcan.Runtime.ErrorInfo ptrError)
        {
            throw new Vulcan.Error(ptrError);
        }

        [Obsolete("ErrorExec() is not supported", true)]
        public static unsafe __Usual ErrorExec(void* ptrErrInfo)
        {
            return __Usual._NIL;
        }
        #endregion

        #region StrTran
        /// <summary>
        /// Replaces uSearch with uReplace in uTarget, starting at the nStart-th occurrence,
        /// counting from 1, and changing at most nCount occurrences. The checks return early in set
        /// cases: an empty target gives "" before the other arguments are checked, an empty search
        /// gives the target, and a search longer than the target gives the target.
        /// </summary>
        [ClipperCallingConvention(new string[] { "uTarget", "uSearch", "uReplace", "uStart", "uCount" })]
        public static string StrTran(params __Usual[] a)
        {
            __Usual uTarget = default, uSearch = default, uReplace = default, uStart = default, uCount = default;
            if ((a != null) && (a.Length > 0))
            {
                uTarget = a[0];
                if (a.Length > 1)
                {
                    uSearch = a[1];
                    if (a.Length > 2)
                    {
                        uReplace = a[2];
                        if (a.Length > 3)
                        {
                            uStart = a[3];
                            if (a.Length > 4)
                            {
                                uCount = a[4];
                            }
                        }
                    }
                }
            }
            string cResult;
            string cReplace = "";
            string cTarget = "";
            string cSearch = "";
            int nStart = 1;
            // 65528 is the count used when the fifth argument is not passed. It is later cut down
            // to the number of occurrences.
            int nCount = 65528;
            int nTargetLen, nSearchLen, nReplaceLen, nLenDiff, nNewLen, nOccurs;
            int nFound = 0, nOutPos = 0;
            int nRest;

            // Check first parameter
            if (!uTarget.IsString)
            {
                throw Vulcan.Error.DataTypeError("StrTran", "cTarget", 1u, new __Array(new __Usual[] { uTarget }));
            }
            else
            {
                cTarget = (string)uTarget;
                if (cTarget == "")
                {
                    cResult = "";
                }
                else
                {
                    // Check second parameter
                    if (!uSearch.IsString)
                    {
                        throw Vulcan.Error.DataTypeError("StrTran", "cSearch", 2u, new __Array(new __Usual[] { uSearch }));
                    }
                    else
                    {
                        cSearch = (string)uSearch;

                        if (cSearch == "")
                        {
                            cResult = cTarget;
                        }
                        else
                        {
                            // Check third parameter
                            if (uReplace.IsString)
                            {
                                cReplace = (string)uReplace;
                            }
                            else
                            {
                                // A NIL replacement is an empty string, so every chosen match is
                                // deleted.
                                if (uReplace.IsNil)
                                {
                                    cReplace = "";
                                }
                                else
                                {
                                    // Wrong type of the third parameter
                                    throw Vulcan.Error.DataTypeError("StrTran", "cReplace", 3u, new __Array(new __Usual[] { uReplace }));
                                }
                            }
                            // nStart and nCount are only read when the caller passed that many
                            // arguments. An explicit NIL start becomes 0, which also begins at the
                            // first occurrence. An explicit NIL count becomes 0, which leaves the
                            // loop below with nothing to do, so the target comes back unchanged.
                            if ((a != null ? a.Length : 0) > 3)
                            {
                                // Check fourth parameter
                                if (uStart.IsNumeric)
                                {
                                    nStart = (int)uStart;
                                }
                                else
                                {
                                    if (uStart.IsNil)
                                    {
                                        nStart = 0;
                                    }
                                    else
                                    {
                                        // Wrong type of the fourth parameter
                                        throw Vulcan.Error.DataTypeError("StrTran", "nStart", 4u, new __Array(new __Usual[] { uStart }));
                                    }
                                }
                                if ((a != null ? a.Length : 0) > 4)
                                {
                                    // Check fifth parameter
                                    if (uCount.IsNumeric)
                                    {
                                        nCount = (int)uCount;
                                    }
                                    else
                                    {
                                        if (uCount.IsNil)
                                        {
                                            nCount = 0;
                                        }
                                        else
                                        {
                                            // Wrong type of the fifth parameter
                                            throw Vulcan.Error.DataTypeError("StrTran", "nCount", 5u, new __Array(new __Usual[] { uCount }));
                                        }
                                    }
                                }
                            }

                            // Compute the resulting string
                            nTargetLen = cTarget.Length;
                            nSearchLen = cSearch.Length;
                            nReplaceLen = cReplace.Length;
                            if (nSearchLen > nTargetLen)
                            {
                                cResult = cTarget;
                            }
                            else
                            {
                                // nOccurs is taken as the number of occurrences of the search string
                                // in the target and bounds both nCount and nStart.
                                nOccurs = (int)Occurs3(cSearch, cTarget, 0u);
                                if (nCount > nOccurs)
                                {
                                    // Abort count if greater then number of occurences
                                    nCount = nOccurs;
                                }
                                // Include only occurences from start on
                                if (nStart > nOccurs)
                                {
                                    // Returns the input string if Start parameter is greater then the number
                                    // of occurrences of cSearch in cTarget
                                    cResult = cTarget;
                                }
                                else
                                {
                                    // Limits the count to the occurrences at or after nStart. For
                                    // example, in "a-b-c-d", replacing "-" with "+" from start 2
                                    // gives nOccurs 3 and nCount min(3, 2) = 2, so the result is
                                    // "a-b+c+d".
                                    nCount = Math.Min(nCount, nOccurs - nStart + 1);
                                    // The output length is fixed before copying: it grows or
                                    // shrinks by the length difference for each replacement. For
                                    // example, a 7-character target with two "-" replaced by "--"
                                    // gives 9.
                                    if (nReplaceLen > nSearchLen)
                                    {
                                        // Compute length of resulting string
                                        nLenDiff = nReplaceLen - nSearchLen;
                                        // Fast return if no occurrences have been found
                                        if (nOccurs == 0)
                                        {
                                            return cTarget;
                                        }
                                        nNewLen = nTargetLen + nCount * nLenDiff;
                                    }
                                    else if (nReplaceLen < nSearchLen)
                                    {
                                        // Compute length of resulting string
                                        nLenDiff = nSearchLen - nReplaceLen;
                                        // Fast return if no occurrences have been found
                                        if (nOccurs == 0)
                                        {
                                            return cTarget;
                                        }
                                        nNewLen = nTargetLen - nCount * nLenDiff;
                                    }
                                    else
                                    {
                                        nNewLen = nTargetLen;
                                        nOccurs = nNewLen / nReplaceLen;
                                    }
                                    StringBuilder builder = new StringBuilder(nNewLen);
                                    // Pre-allocate Buffer
                                    builder.Append('\0', nNewLen);
                                    int nSrcPos = 0, nOffset = 0;
                                    while ((nCount != 0) && (nOffset <= nNewLen))
                                    {
                                        // Compute position of next occurence in the source string
                                        nOffset = FindMatchOffset(cSearch, cTarget, nTargetLen - nSrcPos, nSrcPos);
                                        if (nOffset != 0)
                                        {
                                            nFound++;
                                            nOffset--;
                                            // Occurrences before nStart are copied as they are,
                                            // match included. No replacement has happened yet, so
                                            // the output position stays equal to the source
                                            // position.
                                            if (nFound < nStart)
                                            {
                                                // Copy as much as we need from beginning on
                                                for (int i = 0; i < nOffset + nSearchLen; i++)
                                                {
                                                    builder[nOutPos + i] = cTarget[nSrcPos + i];
                                                }
                                                nSrcPos += nOffset + nSearchLen;
                                                nOutPos = nSrcPos;
                                            }
                                            else
                                            {
                                                // From nStart on, the text before the match is
                                                // copied, the match is skipped in the source, and
                                                // the replacement is written at the output position.
                                                // Only these occurrences count against nCount.
                                                for (int i = 0; i < nOffset; i++)
                                                {
                                                    builder[nOutPos + i] = cTarget[nSrcPos + i];
                                                }
                                                nSrcPos += nOffset + nSearchLen;
                                                nOutPos += nOffset;
                                                if (nReplaceLen > 0)
                                                {
                                                    for (int i = 0; i < nReplaceLen; i++)
                                                    {
                                                        builder[nOutPos + i] = cReplace[i];
                                                    }
                                                    nOutPos += nReplaceLen;
                                                }
                                                nCount--;
                                            }
                                            // Puts back the 1-based value so the loop condition
                                            // compares it with nNewLen.
                                            nOffset++;
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    // Copy rest of the source string into the string buffer
                                    if (nNewLen > nOutPos)
                                    {
                                        nRest = nNewLen - nOutPos;
                                        for (int i = 0; i < nRest; i++)
                                        {
                                            builder[nOutPos + i] = cTarget[nSrcPos + i];
                                        }
                                    }
                                    // Convert string buffer to VO string
                                    cResult = builder.ToString();
                                }
                            }
                        }
                    }
                }
            }
            return cResult;
        }
        #endregion

        #region DB Blob Functions
        /// <summary>
        /// Unpacks the ordinal, position and new value by position. VODBBlobInfo gets the first two
        /// as uint and the new value by reference. On failure, DoError is called. The return value
        /// is xNewVal, which the call may have replaced.
        /// </summary>
        [ClipperCallingConvention(new string[] { "nOrdinal", "nPos", "xNewVal" })]
        public static __Usual DBBlobInfo(params __Usual[] a)
        {
            __Usual nOrdinal = default, nPos = default, xNewVal = default;
            if ((a != null) && (a.Length > 0))
            {
                nOrdinal = a[0];
                if (a.Length > 1)
                {
                    nPos = a[1];
                    if (a.Length > 2)
                    {
                        xNewVal = a[2];
                    }
                }
            }
            if (!VODBBlobInfo((uint)nOrdinal, (uint)nPos, ref xNewVal))
            {
                DoError("DBBLOBINFO");
            }
            return xNewVal;
        }
        #endregion

        #region RDDInfo
        /// <summary>
        /// Unlocks every open work area, holding a lock on each area object. The result comes from
        /// the last open area only, so an earlier failure is overwritten. It is false when no area
        /// is open.
        /// </summary>
        public static bool VODBUnlockAll()
        {
            bool lResult = false;
            for (uint dwArea = 1; dwArea <= RDDBase.MaxWorkareas; dwArea++)
            {
                RDDBase oArea = RDDBase.GetArea(dwArea);
                if (oArea != null)
                {
                    lock (oArea)
                    {
                        lResult = oArea.Unlock((object)0);
                    }
                }
            }
            return lResult;
        }
        #endregion

        /// <summary>
        /// AliasToWorkarea returns 0 for an unknown alias, and that gives null here instead of a
        /// call to GetArea.
        /// </summary>
        internal static RDDBase GetAreaByAlias(string cAlias)
        {
            RDDBase result = null;
            uint dwNewArea = AliasToWorkarea(cAlias);
            if (dwNewArea != 0)
            {
                result = RDDBase.GetArea(dwNewArea);
            }

            return result;
        }

        #region Array
        /// <summary>
        /// nIndex counts from 1, so index 1 is element 0. The new value is stored and the value it
        /// replaced is returned.
        /// </summary>
        public static __Usual ArraySwap(__Array a, uint nIndex, __Usual uNewValue)
        {
            __Usual uOldValue;
            uOldValue = a.__GetElement((int)nIndex - 1);
            a.__SetElement(uNewValue, (int)nIndex - 1);
            return uOldValue;
        }
        #endregion

        /// <summary>
        /// When the continue fails, the result is whatever DoError returns, converted to bool.
        /// </summary>
        public static bool DBContinue()
        {
            bool lResult;
            lResult = VODBContinue();
            if (!lResult)
            {
                lResult = (bool)DoError("DBCONTINUE");
            }
            return lResult;
        }

        /// <summary>
        /// Turns each of the first len bytes directly into the char with the same code, with no
        /// code page. The check for len &gt; 0 matters because len - 1 on a uint of 0 would wrap to
        /// its largest value.
        /// </summary>
        [CLSCompliant(false)]
        public static string __Mem2StringNoEncoding(PszString p, uint len)
        {
            if (len > 0)
            {
                StringBuilder a = new StringBuilder((int)len);
                for (uint i = 0; i <= len - 1; i++)
                {
                    a.Append((char)p[i]);
                }
                return a.ToString();
            }
            return String.Empty;
        }

        #region Char
        public static string ChrA(uint c)
        {
            //Convert an ASCII value to a character
            string sResult = "";
            // c is reduced modulo 256, so 321 becomes 65, "A". Values above 127 are decoded with
            // code page 1252.
            byte bChar = (byte)(c % 256);
            if (bChar > 127)
            {
                Encoding encoding = Encoding.GetEncoding(1252);
                char[] aChars = new char[1];
                byte[] aBytes = new byte[1];
                Decoder decoder = encoding.GetDecoder();
                aBytes[0] = bChar;
                // Decodes the single byte to a single char. For example, 128 gives the euro sign
                // in code page 1252.
                decoder.GetChars(aBytes, 0, 1, aChars, 0);
                sResult = aChars[0].ToString();
            }
            else
            {
                // Below 128 the byte is used directly as the character code.
                sResult = Convert.ToChar(bChar).ToString();
            }
            return sResult;
        }
        #endregion

        #region Memory Functions
        /// <summary>
        /// Does nothing and always returns true, as its Obsolete message says.
        /// </summary>
        [Obsolete("'MemWalk()' is not supported and always returns TRUE")]
        public static bool MemWalk()
        {
            return true;
        }
        #endregion

        #region Dir Functions
        /// <summary>
        /// Returns 0 on success and -1 if CreateDirectory throws for any reason. CreateDirectory
        /// also creates any missing parent directories and does not fail when the directory already
        /// exists.
        /// </summary>
        public static int DirMake(string c)
        {
            int result = 0;
            try
            {
                Vulcan.Internal.CompilerServices.EnterBeginSequence();
                try
                {
                    System.IO.Directory.CreateDirectory(c);
                }
                finally
                {
                    Vulcan.Internal.CompilerServices.ExitBeginSequence();
                }
            }
            catch
            {
                result = -1;
            }
            return result;
        }
        #endregion

        #region Aliases
        /// <summary>
        /// Returns the 1-based position ScanArray reports for an exact match of x in the array, or
        /// 0 when the first argument is not an array or is empty.
        /// </summary>
        [ClipperCallingConvention(new string[] { "a", "x", "nStart", "nCount" })]
        public static uint AScanExact(params __Usual[] a)
        {
            __Usual uArray = default, uValue = default, uStart = default, uCount = default;
            if ((a != null) && (a.Length > 0))
            {
                uArray = a[0];
                if (a.Length > 1)
                {
                    uValue = a[1];
                    if (a.Length > 2)
                    {
                        uStart = a[2];
                        if (a.Length > 3)
                        {
                            uCount = a[3];
                        }
                    }
                }
            }
            uint ascanResult = 0;
            uint nLen;
            if (IsArray(uArray))
            {
                nLen = ALen((__Array)uArray);
                if (nLen == 0)
                {
                    return ascanResult;
                }
            }
            else
            {
                return ascanResult;
            }
            // set defaults
            if (!IsNumeric(uCount))
            {
                uCount = (__Usual)nLen;
            }
            if (!IsNumeric(uStart))
            {
                if (uCount < (__Usual)0)
                {
                    uStart = (__Usual)nLen;
                    nLen = 1;
                    uCount *= (__Usual)(-1);
                }
                else
                {
                    uStart = (__Usual)1;
                }
            }
            // The true argument asks ScanArray for exact comparison. nLen is passed on as it was
            // set above.
            ascanResult = ScanArray((__Array)uArray, uValue, (uint)uStart, (uint)uCount, true, nLen);
            return ascanResult;
        }
        #endregion
    }
}
