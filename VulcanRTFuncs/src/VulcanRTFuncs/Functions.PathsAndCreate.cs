/*
 * Runtime helpers that split paths, drive the current database workarea, create tables, inspect
 * and call objects through reflection, and work on strings and raw file handles. Functions marked
 * with ClipperCallingConventionAttribute take a params Usual array and read their arguments by
 * position, using NIL for any argument not passed. Workarea functions get the current RDDBase from
 * CurrentWorkareaOrFail, call one of its methods, and return false or 0 when no workarea comes
 * back. Settings shared between calls (AMExt, Fixed, Digits, NoMethod, RDD info) live on State.
 */
#pragma warning disable 108, 162
#region USINGS
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Vulcan;
using Vulcan.Internal;
using Vulcan.Runtime;
using Vulcan.RDD;
using Usual = Vulcan.__Usual;
using Symbol = Vulcan.__Symbol;
using Array = Vulcan.__Array;
#endregion

namespace VulcanRTFuncs
{
    public sealed partial class Functions
    {
        /// <summary>
        /// Calls the string overload, then copies each part into its caller buffer with the
        /// terminating byte; a null destination is skipped. Each buffer must have room for its part
        /// plus one byte, because MemCopy writes PszLen + 1 bytes.
        /// </summary>
        public static unsafe void SplitPath(PszString pszPathName, PszString pszDrive, PszString pszDir, PszString pszFile, PszString pszExt)
        {
            // Declared outside the try so the finally block can release every temporary buffer
            // that String2Psz recorded, even when a copy throws.
            List<System.IntPtr> lFree = null;
            try
            {
                lFree = new List<System.IntPtr>();
                string cDrive = "";
                string cDir = "";
                string cFile = "";
                string cExt = "";
                Functions.SplitPath(Psz2String(pszPathName), ref cDrive, ref cDir, ref cFile, ref cExt);
                PszString pszTmp;
                if (pszDrive != new PszString((string)(null))) {
                    pszTmp = new PszString(CompilerServices.String2Psz(cDrive, lFree));
                    // The + 1 copies the terminating zero, so the caller's buffer ends where the
                    // new part ends.
                    Functions.MemCopy((void*)pszDrive, (void*)pszTmp, ((uint)((Functions.PszLen(pszTmp) + 1))));
                }

                if (pszDir != new PszString((string)(null))) {
                    pszTmp = new PszString(CompilerServices.String2Psz(cDir, lFree));
                    Functions.MemCopy((void*)pszDir, (void*)pszTmp, ((uint)((Functions.PszLen(pszTmp) + 1))));
                }

                if (pszFile != new PszString((string)(null))) {
                    pszTmp = new PszString(CompilerServices.String2Psz(cFile, lFree));
                    Functions.MemCopy((void*)pszFile, (void*)pszTmp, ((uint)((Functions.PszLen(pszTmp) + 1))));
                }

                if (pszExt != new PszString((string)(null))) {
                    pszTmp = new PszString(CompilerServices.String2Psz(cExt, lFree));
                    Functions.MemCopy((void*)pszExt, (void*)pszTmp, ((uint)((Functions.PszLen(pszTmp) + 1))));
                }
            }
            finally
            {
                CompilerServices.String2PszRelease(lFree);
            }

        }

        /// <summary>
        /// Example: "C:\x\y.txt" gives drive "C:", directory "\x\", file "y" and extension ".txt";
        /// "y.txt" gives an empty drive and directory. The extension keeps its leading dot.
        /// </summary>
        public static void SplitPath(string cPath, ref string cDrive, ref string cDir, ref string cFile, ref string cExt)
        {
            // All four outputs are reset first, so a null or empty path returns four empty strings
            // rather than the caller's old values.
            cDrive = "";
            cDir = "";
            cFile = "";
            cExt = "";
            if (string.IsNullOrEmpty(cPath))
            {
                return;
            }

            // A drive is a letter and a colon, which the drive keeps: "C:" from "C:\x\y.txt". nPos
            // is the 1-based position of that colon, or 0 for a path without a drive.
            uint nPos = (cPath.Length > 1 && char.IsLetter(cPath[0]) && cPath[1] == ':') ? 2u : 0u;
            if ((nPos != 0))
            {
                cDrive = Functions.Left(cPath, nPos);
                // SubStr is 1-based, so start nPos + 1 = 3 drops the drive: "C:\x\y.txt" becomes
                // "\x\y.txt".
                cPath = Functions.SubStr((Usual)cPath, (nPos + 1));
            }

            // A remainder of only blanks skips GetDirectoryName, and cDir stays empty.
            if (cPath.Trim() != "")
            {
                cDir = System.IO.Path.GetDirectoryName(cPath);
            }

            // When no directory was found, a path that starts with the separator keeps that
            // separator as its directory; otherwise the directory stays empty.
            if (string.IsNullOrEmpty(cDir))
            {
                if (cPath.StartsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    cDir = System.IO.Path.DirectorySeparatorChar.ToString();
                }
                else
                {
                    cDir = "";
                }
            }
            else
            {
                // GetDirectoryName returns "\x" for "\x\y.txt", so a trailing separator is added
                // to give "\x\", matching the form of the root case.
                if ((cDir[(cDir.Length - 1)] != System.IO.Path.DirectorySeparatorChar))
                {
                    cDir = (cDir + System.IO.Path.DirectorySeparatorChar.ToString());
                }
            }

            cFile = System.IO.Path.GetFileNameWithoutExtension(cPath);
            cExt = System.IO.Path.GetExtension(cPath);
        }

        /// <summary>
        /// Resolves the argument to a field position: a number is used as is, a symbol or string is
        /// looked up by name, and anything else, NIL included, selects the first field whose type
        /// is "M". If no field matches, the position stays 0.
        /// </summary>
        [Vulcan.Internal.ClipperCallingConventionAttribute(new string[] {"xField"})]
        public static Usual DBMemoField(params Usual[] a)
        {
            Usual xField = Usual._NIL;
            if ((object)(a) != null && a.Length > 0)
            {
                xField = ((Usual)(a[0]));
            }

            uint dwFieldPos = 0;
            if (Functions.IsNumeric(xField))
            {
                dwFieldPos = ((uint)(xField));
            }
            else
            {
                if (Functions.IsSymbol(xField))
                {
                    dwFieldPos = Functions.FieldPosSym(((Symbol)(xField)));
                }
                else
                {
                    if (Functions.IsString(xField))
                    {
                        dwFieldPos = Functions.FieldPos(((string)(xField)));
                    }
                    else
                    {
                        uint nFields = Functions.FCount();
                        // Field positions are 1-based, so the scan runs from 1 up to FCount
                        // inclusive.
                        for (uint i = 1; (i <= nFields); i++)
                        {
                            if ((Functions.DBFieldInfo(((Usual)(i)), ((Usual)((int)Vulcan.RDD.DBFieldInfo.DBS_TYPE))) == "M"))
                            {
                                dwFieldPos = i;
                                break;
                            }

                        }


                    }

                }

            }

            // DBInfo is called with DBI_MEMOFIELD and the field position found above.
            return Functions.DBInfo(((Usual)((int)Vulcan.RDD.DBInfo.DBI_MEMOFIELD)), ((Usual)(dwFieldPos)));
        }

        public static Usual Psz2Usual(PszString p)
        {
            return ((Usual)(p));
        }

        /// <summary>
        /// Returns the record count that Reccount reports for the current workarea, or 0 when no
        /// workarea is returned.
        /// </summary>
        public static uint VODBLastRec()
        {
            uint rc = 0;
            RDDBase oRDD = Functions.CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBLASTREC");
            if (((object)(oRDD) != null))
            {
                oRDD.Reccount(ref rc);
            }

            return rc;
        }

        /// <summary>
        /// Always returns the constant 1, whatever state the process is in.
        /// </summary>
        [System.ObsoleteAttribute("'_GetCmdShow()' is not supported and always returns SW_SHOWNORMAL")]
        public static uint _GetCmdShow()
        {
            return 1;
        }

        public static string MBLTrim(string s)
        {
            // Removes only leading characters from the shared TrimChars set, the same set that
            // AllTrim strips from both ends.
            return s.TrimStart(TrimChars);
        }

        /// <summary>
        /// Element i of the runtime array is read at index i - 1, and each Usual is unwrapped to a
        /// plain object at the same 0-based slot of the result.
        /// </summary>
        internal static object[] ToObjectArray(Array aValues)
        {
            object[] aResult = new object[aValues.Length];
            for (int i = 1; (i <= aValues.Length); i++)
            {
                aResult[(i - 1)] = Usual.ToObject(aValues.__GetElement((i - 1)));
            }

            return aResult;
        }

        public static string _AsString(Usual u)
        {
            return Functions.AsString(u);
        }

        public static bool VODBRecordPut(byte[] record)
        {
            bool rc = false;
            RDDBase oRDD = Functions.CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBRECORDPUT");
            if (((object)(oRDD) != null))
            {
                rc = oRDD.PutRec(record);
            }

            return rc;
        }

        /// <summary>
        /// FieldPos returns 0 for an unknown name, which raises a database error that carries the
        /// name. Otherwise the value is read through VODBFieldGet, and uValue stays NIL if that
        /// call leaves it unset.
        /// </summary>
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public static Usual __FieldGet(string fieldName)
        {
            uint nPos;
            nPos = Functions.FieldPos(fieldName);
            if ((nPos == 0))
            {
                throw Vulcan.Error.VODBError(1u, 1009u, new Vulcan.__Array(new Vulcan.__Usual[] {((Vulcan.__Usual)(fieldName))}));
            }

            Usual uValue = Usual._NIL;
            Functions.VODBFieldGet(nPos, ref uValue);
            return uValue;
        }

        /// <summary>
        /// Applies defaults, then creates the table with a driver given either by name or by Type.
        /// A missing structure becomes an empty array. A structure that is not an array returns
        /// false without raising an error.
        /// </summary>
        [Vulcan.Internal.ClipperCallingConventionAttribute(new string[] {"cName", "aStru", "cDriver", "lNew", "cAlias", "cDelim", "lJustOpen", "aHidden"})]
        public static bool DBCreate(params Usual[] a)
        {
            bool __return;
            Usual cName = a == null || a.Length < 1 ? Usual._NIL : a[0];
            Usual aStru = a == null || a.Length < 2 ? Usual._NIL : a[1];
            Usual cDriver = a == null || a.Length < 3 ? Usual._NIL : a[2];
            Usual lNew = a == null || a.Length < 4 ? Usual._NIL : a[3];
            Usual cAlias = a == null || a.Length < 5 ? Usual._NIL : a[4];
            Usual cDelim = a == null || a.Length < 6 ? Usual._NIL : a[5];
            Usual lJustOpen = a == null || a.Length < 7 ? Usual._NIL : a[6];
            Usual aHidden = a == null || a.Length < 8 ? Usual._NIL : a[7];
            if (Usual.__InexactEquals(aStru, Usual._NIL))
            {
                aStru = new Array(new Usual[0]);
            }

            if ((Functions.IsArray(aStru) == false))
            {
                __return = false;
            }
            else
            {
                bool lOpen;
                // lOpen depends on whether lNew was passed at all: when it was omitted, lNew
                // becomes true and the table is not opened; when any value was passed, the table
                // is opened.
                if (Usual.__InexactEquals(lNew, Usual._NIL))
                {
                    lNew = true;
                    lOpen = false;
                }
                else
                {
                    lOpen = true;
                }

                if ((lJustOpen == Usual._NIL))
                {
                    lJustOpen = false;
                }

                if (Functions.IsNil(cAlias))
                {
                    cAlias = "";
                }

                if (Functions.IsNil(cDelim))
                {
                    cDelim = "";
                }

                // With no driver given, RDDSetDefault supplies the name of the current default
                // driver.
                if (Functions.IsNil(cDriver))
                {
                    cDriver = Functions.RDDSetDefault();
                }

                bool lRet;
                if (Functions.IsString(cDriver))
                {
                    lRet = Functions.VODBCreate(((string)(cName)), ((Array)(aStru)), ((string)(cDriver)), ((bool)(lNew)), ((string)(cAlias)), ((string)(cDelim)), lOpen, ((bool)(lJustOpen)));
                }
                else
                {
                    // A driver that is neither a string nor a System.Type object is rejected with
                    // a data type error on argument 3.
                    if ((Usual.ToObject(cDriver).GetType() == typeof(Type)))
                    {
                        lRet = Functions.VODBCreate(((string)(cName)), ((Array)(aStru)), ((Type)(Usual.ToObject(cDriver))), ((bool)(lNew)), ((string)(cAlias)), ((string)(cDelim)), lOpen, ((bool)(lJustOpen)));
                    }
                    else
                    {
                        throw Vulcan.Error.DataTypeError("VULCANRTFUNCS.FUNCTIONS:DBCREATE", "cDriver", 3, new Vulcan.__Array(new Vulcan.__Usual[] {((Vulcan.__Usual)(cDriver))}));
                    }

                }

                // On failure, the value returned by DoError, cast to logic, becomes the result, so
                // an error handler decides what DBCreate returns.
                if ((lRet == false))
                {
                    lRet = ((bool)(Functions.DoError("DBCREATE")));
                }

                __return = lRet;
            }

            return __return;
        }

        /// <summary>
        /// ptrRet is both input and output: its value goes to SetRddInfo as an object, and whatever
        /// that call leaves in o comes back wrapped, with null turned into NIL. The return value is
        /// SetRddInfo's own result.
        /// </summary>
        public static bool VODBRDDInfo(int nOrdinal, ref Usual ptrRet)
        {
            object o = Usual.ToObject(ptrRet);
            bool result = State.SetRddInfo(nOrdinal, ref o);
            if ((o != null))
            {
                ptrRet = new Usual(o);
            }
            else
            {
                ptrRet = Usual._NIL;
            }

            return result;
        }

        public static Symbol Alias0Sym()
        {
            return ((Symbol)(Functions.Alias0()));
        }

        /// <summary>
        /// nIndex is 1-based and is converted to the 0-based index of the underlying array.
        /// </summary>
        public static Usual ArrayGet(Array a, uint nIndex)
        {
            return a.__GetElement(((int)((nIndex - 1))));
        }

        public static int Days(double n)
        {
            // Converts seconds to whole days: 172800 / 86400 = 2, and 90000 gives 1.04, which
            // Integer reduces to a whole number.
            return ((int)(Functions.Integer(((Usual)((n / 86400))))));
        }

        /// <summary>
        /// Stores the new value and returns the previous one; null is stored as an empty string.
        /// </summary>
        public static string SetAMExt(string c)
        {
            string oldValue = State.AMExt;
            if (c == null) {
                c = "";
            }

            State.AMExt = c;
            return oldValue;
        }

        public static double Log(double n)
        {
            return Math.Log(n);
        }

        /// <summary>
        /// Stops at the first match. exact selects the == operator; otherwise __InexactEquals is
        /// used. An empty args array gives false.
        /// </summary>
        internal static bool MatchesAny(Usual u, Usual[] args, bool exact)
        {
            bool found = false;
            uint x;
            uint len = ((uint)(args.Length));
            for (x = 1; (x <= len); x++)
            {
                if ((exact ? (u == args[((int)(x - 1))]) : Usual.__InexactEquals(u, args[((int)(x - 1))])))
                {
                    found = true;
                    break;
                }

            }

            return found;
        }

        /// <summary>
        /// Always throws: an exception value is rethrown as it is, and any other value is first
        /// wrapped in VulcanWrappedException so it can travel as an exception.
        /// </summary>
        public static Usual _Break(Usual expr)
        {
            object o = Usual.ToObject(expr);
            if ((o is System.Exception == false))
            {
                o = new VulcanWrappedException(o);
            }

            throw ((System.Exception)(o));
        }

        [System.ObsoleteAttribute("'_GetNextParam()' is not supported", true)]
        public static unsafe Usual _GetNextParam(ref void* pptrStart, uint dwType)
        {
            return Usual._NIL;
        }

        public static string AllTrim(string c)
        {
            // Strips characters of the shared TrimChars set from both ends.
            return c.Trim(TrimChars);
        }

        public static bool IsCodeBlock(Usual u)
        {
            return u.IsCodeBlock;
        }

        internal static RDDBase CreateRddInstance(Type rddType)
        {
            // invoke the default constructor of that class
            RDDBase __return = null;
            // IsSubclassOf is false for RDDBase itself and for unrelated types, so these return
            // null instead of an instance.
            if (rddType.IsSubclassOf(typeof(RDDBase)))
            {
                __return = ((RDDBase)(rddType.InvokeMember(null, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance, (Binder)(null), null, new object[] {})));
            }

            return __return;
        }

        /// <summary>
        /// Same as DBAppend(true), which releases locks as it appends.
        /// </summary>
        public static bool DBAppend()
        {
            return Functions.DBAppend(true);
        }

        public static bool DBAppend(bool lReleaseLocks)
        {
            // NetErr is set on every call: true after a failed append and false after a successful
            // one.
            bool rc = Functions.VODBAppend(lReleaseLocks);
            Functions.NetErr((rc == false));
            return rc;
        }

        /// <summary>
        /// Stores the new setting and returns the old one; the overload with no argument only reads
        /// the setting.
        /// </summary>
        public static bool SetFixed(bool l)
        {
            bool lOld = State.Fixed;
            State.Fixed = (l);
            return lOld;
        }

        public static bool SetFixed()
        {
            return State.Fixed;
        }

        /// <summary>
        /// Builds one entry per type, from System.Object down to t, each holding the type name as a
        /// symbol, an array of field and property names, and an array of method names. A null type
        /// gives an empty array.
        /// </summary>
        internal static Array DescribeType(Type t)
        {
            Array __return;
            Array aResult = new Array(new Usual[0]);
            if ((t == null))
            {
                __return = aResult;
            }
            else
            {
                // Build a collection of all base classes
                List<Type> oTypes = new List<Type>();
                while (((t == null) == false))
                {
                    oTypes.Add(t);
                    t = t.BaseType;
                }

                // Loop from the last one to the first
                for (int x = (oTypes.Count - 1); (x >= 0); x = (x - 1))
                {
                    t = oTypes[x];
                    Array aVars = new Array(new Usual[0]);
                    Array aMethods = new Array(new Usual[0]);
                    Functions.AAdd(aResult, new Array(new Usual[] {((Usual)((Symbol)(t.FullName))), aVars, aMethods}));
                    // Without DeclaredOnly, members inherited from base types are listed again at
                    // each derived level, and a name is skipped only if it is already in that
                    // level's arrays.
                    MemberInfo[] members = t.GetMembers((BindingFlags.Instance | (BindingFlags.Public | BindingFlags.NonPublic)));
                    for (int i = 1; (i <= members.Length); i++)
                    {
                        MemberInfo m = members[(i - 1)];
                        if ((m.MemberType == MemberTypes.Field))
                        {
                            // Public fields may be accessed
                            if ((((Functions.AScanExact(aVars, m.Name) != 0) == false) && ((FieldInfo)((object)m)).IsPublic))
                            {
                                Functions.AAdd(aVars, ((Symbol)(m.Name)));
                            }

                        }

                        if ((m.MemberType == MemberTypes.Property))
                        {
                            // All properties are enumerated as well
                            if ((Functions.AScanExact(aVars, m.Name) == 0))
                            {
                                Functions.AAdd(aVars, ((Symbol)(m.Name)));
                            }

                        }

                        if ((m.MemberType == MemberTypes.Method))
                        {
                            // IsSpecialName leaves out compiler-generated methods such as property
                            // accessors and operators, so only plain methods are listed.
                            if (((Functions.AScanExact(aMethods, m.Name) == 0) && (((MethodInfo)((object)m)).IsSpecialName == false)))
                            {
                                Functions.AAdd(aMethods, ((Symbol)(m.Name)));
                            }

                        }

                    }

                }

            }

            // Return the array
            return aResult;
        }

        [System.ObsoleteAttribute("'_DynCheck()' is not supported and always returns TRUE")]
        public static bool _DynCheck()
        {
            return true;
        }

        /// <summary>
        /// Strings are complemented through ComplementChars, dates are subtracted from a fixed
        /// constant, logic values are negated, and integers and floats change sign: true gives
        /// false and 5 gives -5. Values of any other type come back unchanged.
        /// </summary>
        public static Usual Descend(Usual uValue)
        {
            Usual __return;
            if (uValue.IsString)
            {
                __return = ((Usual)(Functions.ComplementChars(((string)(uValue)))));
            }
            else
            {
                if (uValue.IsDate)
                {
                    __return = ((Usual)((__VODate)((6364425u - ((uint)((__VODate)(uValue)))))));
                }
                else
                {
                    if (uValue.IsLogic)
                    {
                        __return = ((Usual)((((bool)(uValue)) == false)));
                    }
                    else
                    {
                        if (uValue.IsInteger)
                        {
                            __return = ((Usual)((-((int)(uValue)))));
                        }
                        else
                        {
                            if (uValue.IsFloat)
                            {
                                __return = ((Usual)((-((__VOFloat)(uValue)))));
                            }
                            else
                            {
                                __return = uValue;
                            }

                        }

                    }

                }

            }

            return __return;
        }

        /// <summary>
        /// A length of 0 takes State.Digits, and decimals of uint.MaxValue take the number's own
        /// decimals. A length of uint.MaxValue is never filled with asterisks.
        /// </summary>
        public static string Str3(__VOFloat nNumber, uint nLength, uint nDecimals)
        {
            string __return;
            if ((nLength == 0))
            {
                nLength = ((uint)(State.Digits));
            }

            if ((nDecimals == uint.MaxValue))
            {
                nDecimals = ((uint)(nNumber.Decimals));
            }

            // A field with decimals needs room for at least one digit and the point: length 4 with
            // 3 decimals fails 4 < 5 and gives "****".
            if (((nDecimals != 0) && (((nLength == uint.MaxValue) == false) && (nLength < (nDecimals + 2)))))
            {
                __return = new string('*', ((int)(nLength)));
            }
            else
            {
                __return = Functions.FormatFloatField(nNumber, nLength, nDecimals);
            }

            return __return;
        }

        /// <summary>
        /// Walks from the object's runtime type up through its base types and looks for a public
        /// instance property declared at each level, matching the name without regard to case.
        /// lAccess true asks for a readable property and false for a writable one. If no level
        /// qualifies, the walk ends at System.Object, which has no such property, so null is
        /// returned.
        /// </summary>
        internal static PropertyInfo FindProperty(object o, string cName, bool lAccess)
        {
            Type t = o.GetType();
            System.Reflection.PropertyInfo pi = null;
            while (((t == null) == false))
            {
                pi = t.GetProperty(cName, (BindingFlags.DeclaredOnly | (BindingFlags.Public | (BindingFlags.IgnoreCase | BindingFlags.Instance))));
                if ((((pi == null) == false) && (((lAccess && pi.CanRead) || ((lAccess == false) && pi.CanWrite)))))
                {
                    break;
                }

                // next level
                t = t.BaseType;
            }

            return pi;
        }

        /// <summary>
        /// Copies the whole file behind handle hfFrom into a new file, then moves hfFrom back to
        /// where it was before the copy.
        /// </summary>
        [Vulcan.Internal.ClipperCallingConventionAttribute(new string[] {"hfFrom", "cFile", "cFullPath"})]
        public static unsafe bool DBFileCopy(params Usual[] a)
        {
            Usual hfFrom = a == null || a.Length < 1 ? Usual._NIL : a[0];
            Usual cFile = a == null || a.Length < 2 ? Usual._NIL : a[1];
            Usual cFullPath = a == null || a.Length < 3 ? Usual._NIL : a[2];
            // A name without a dot takes the last four characters of cFullPath: "x" with
            // "c:\data\x.dbf" becomes "x.dbf".
            if ((Functions.At(".", ((string)(cFile))) == 0))
            {
                cFile = (cFile + Functions.Right(((string)(cFullPath)), 4));
            }

            void* fHand = Functions.FCreate(((string)(cFile)));
            bool result;
            // 4294967295 is the value of uint.MaxValue, which FCreate returns on failure. The
            // error is built with the OS code and file name and then thrown.
            if ((((long)(fHand)) == 4294967295L))
            {
                Vulcan.Error err = new Vulcan.Error(1u);
                err.SubSystem = "DBCMD";
                err.GenCode = 21u;
                err.OsCode = Functions.GetDOSError();
                err.FuncSym = new Symbol("DBCOPY");
                err.FileName = Functions.FPathName();
                err.Throw();
                result = false;
            }
            else
            {
                uint nLength = 0;
                // Reads the current position first, so that it can be restored with origin 0 after
                // the copy has rewound the handle.
                uint nOffset = ((uint)(Functions.FSeek3(((void*)(hfFrom)), 0, 1u)));
                Functions.FSeek3(((void*)(hfFrom)), 0, 0u);
                nLength = 32768;
                void* pBuffer = Functions.MemAlloc(nLength);
                // Reading stops after the first short chunk: 70000 bytes are read as 32768, 32768
                // and 4464. A file of exactly 65536 bytes ends with a read of 0 bytes and a write
                // of 0 bytes.
                while ((nLength == 32768))
                {
                    nLength = Functions.FRead3(((void*)(hfFrom)), pBuffer, 32768);
                    Functions.FWrite3(fHand, pBuffer, nLength);
                }

                Functions.MemFree(pBuffer);
                Functions.FClose(fHand);
                result = true;
                Functions.FSeek3(((void*)(hfFrom)), ((int)(nOffset)), 0u);
            }

            return result;
        }

        /// <summary>
        /// Keeps the uppercased first character, then adds codes from _SoundExChar for the
        /// following characters. A code is skipped when it equals the last code added, when it is
        /// 0, or when it is one of the characters in "AS ". The result stops at four characters. An
        /// empty string gives "0000", and "x" gives "X000".
        /// </summary>
        public static string SoundEx(string c)
        {
            string __return;
            char pchLast = ((char)(0));
            if ((c.Length == 0))
            {
                __return = "0000";
            }
            else
            {
                c = c.ToUpper();
                int nLen = (c.Length - 1);
                System.Text.StringBuilder res = new System.Text.StringBuilder();
                res.Append(c[0]);
                for (int i = 1; (i <= nLen); i++)
                {
                    char ch = Functions._SoundExChar(c[i]);
                    // pchLast changes only when a code is appended, and it starts at 0, so the
                    // first letter's own code never suppresses the next one.
                    if ((ch != pchLast))
                    {
                        if (((ch > 0) && ("AS ".IndexOf(ch) == - 1)))
                        {
                            res.Append(ch);
                            pchLast = ch;
                        }

                        if ((res.Length == 4))
                        {
                            break;
                        }

                    }

                }

                // Make it EXACTLY four characters long.
                __return = res.ToString().PadRight(4, '0');
            }

            return __return;
        }

        public static bool VODBDelete()
        {
            bool rc = false;
            RDDBase o = Functions.CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBDELETE");
            if (((object)(o) != null))
            {
                // The lock on the RDD instance keeps DeleteRecord from running at the same time as
                // other code that locks the same workarea, such as VODBOrdSetFocus.
                lock (o)
                {
                    rc = o.DeleteRecord();
                }

            }

            return rc;
        }

        /// <summary>
        /// Reads the setting by passing NIL through VODBRDDInfo with ordinal 106; the overload that
        /// takes a value writes through the same ordinal.
        /// </summary>
        public static bool IndexHPLock()
        {
            Usual uSetting = Usual._NIL;
            Functions.VODBRDDInfo(106, ref uSetting);
            return ((bool)(uSetting));
        }

        public static bool IndexHPLock(bool lNewSetting)
        {
            // The old value is read through NewIndexLock before the new one is written, so the
            // caller gets the setting as it was before this call.
            bool lOld = Functions.NewIndexLock();
            Usual uSetting = ((Usual)(lNewSetting));
            Functions.VODBRDDInfo(106, ref uSetting);
            return lOld;
        }

        public static IntPtr _getPrevInst()
        {
            // Always returns a zero handle.
            return System.IntPtr.Zero;
        }

        /// <summary>
        /// Seeks from origin 0 and returns the position as unsigned.
        /// </summary>
        public static unsafe uint FSeek(void* pHandle, int lOffset)
        {
            return ((uint)(Functions.FSeek(pHandle, lOffset, 0u)));
        }

        [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
        public static unsafe int FSeek(void* pHandle, int lOffset, uint dwOrigin)
        {
            // SetFilePointer returns uint.MaxValue on failure, which records the OS error through
            // __SetFError; any other result clears FError to 0.
            uint nPos = Functions.SetFilePointer(((IntPtr)(pHandle)), lOffset, ((IntPtr)(0)), dwOrigin);
            if ((nPos == uint.MaxValue))
            {
                Functions.__SetFError();
            }
            else
            {
                Functions.FError(0);
            }

            return ((int)(nPos));
        }

        public static bool IsString(Usual u)
        {
            return u.IsString;
        }

        [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
        public static unsafe string Ansi2Oem(string s)
        {
            // The buffer is converted in place by the Win32 CharToOemBuffA over s.Length bytes,
            // read back as a string, and then freed.
            uint nLength = ((uint)(s.Length));
            PszString pBuffer = Functions.StringAlloc(s);
            CharToOemBuffA((void*)pBuffer, (void*)pBuffer, nLength);
            s = Functions.Psz2String(pBuffer);
            Functions.MemFree((void*)pBuffer);
            return s;
        }

        /// <summary>
        /// Returns a 1-based position, ignoring case: AtC("b", "ABC") is 2. A miss gives -1 + 1 =
        /// 0, and an empty or null search string also gives 0.
        /// </summary>
        public static uint AtC(string cSearch, string cTarget)
        {
            uint nPos = 0;
            if ((string.IsNullOrEmpty(cSearch) == false))
            {
                nPos = ((uint)((cTarget.IndexOf(cSearch, StringComparison.OrdinalIgnoreCase) + 1)));
            }

            return nPos;
        }

        public static Usual RecNo()
        {
            return Functions.VODBRecno();
        }

        public static string _ExecName()
        {
            return System.Windows.Forms.Application.ExecutablePath;
        }

        public static void _Quit()
        {
            // CloseMainWindow asks the main window to close; it does not end the process directly.
            System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
            currentProcess.CloseMainWindow();
        }

        public static bool VODBEof()
        {
            bool rc = false;
            RDDBase o = Functions.CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBEOF");
            if (((object)(o) != null))
            {
                o.Eof(ref rc);
            }

            return rc;
        }

        /// <summary>
        /// Looks for a public instance method, ignoring case. Overloads make GetMethod throw
        /// AmbiguousMatchException, which still means a method of that name exists, so it counts as
        /// true.
        /// </summary>
        internal static bool __IsMethodHelper(System.Type t, string cName)
        {
            bool __return;
            try
            {
                __return = ((t.GetMethod(cName, (BindingFlags.IgnoreCase | (BindingFlags.Instance | BindingFlags.Public))) == null) == false);

            }
            catch (AmbiguousMatchException)
            {
                __return = true;
            }

            return __return;
        }

        /// <summary>
        /// Argument 1 must be an object and argument 2 a string or symbol; either fails with error
        /// 33, which carries the argument position. Arguments from position 3 onward are passed to
        /// the method, so with only two arguments the method gets none.
        /// </summary>
        [Vulcan.Internal.ClipperCallingConventionAttribute(new string[] {"oObject", "cName"})]
        public static Usual Send(params Usual[] a)
        {
            Usual uObject = a == null || a.Length < 1 ? Usual._NIL : a[0];
            Usual uName = a == null || a.Length < 2 ? Usual._NIL : a[1];
            object oInst;
            string cName = "";
            if ((Functions.IsObject(uObject) == false))
            {
                throw Vulcan.Error.VOError(33u, "Send", "oObject", 1, new Vulcan.__Array(new Vulcan.__Usual[] {uObject}));
            }

            if (((Functions.IsString(uName) || Functions.IsSymbol(uName)) == false))
            {
                throw Vulcan.Error.VOError(33u, "Send", "cName", 2, new Vulcan.__Array(new Vulcan.__Usual[] {uName}));
            }

            oInst = Usual.ToObject(uObject);
            cName = ((string)(uName));
            int nParams = (a != null ? a.Length : 0) - 2;
            Usual[] aArgs = new Usual[nParams];
            for (int j = 1; (j <= nParams); j++)
            {
                // __GetFParam__ takes a 1-based position, so j + 2 maps the first extra argument
                // to position 3.
                aArgs[(j - 1)] = Functions.__GetFParam__(((uint)((j + 2))), a);
            }

            // call the method
            Usual retVal = Usual._NIL;
            bool result = Functions.SendHelper(oInst, cName, aArgs, ref retVal);
            if (((result == false)))
            {
                // Try to call the NoMethod handler if it exists
                // Save original method name in $NoMethod
                Usual[] aNoMethArgs = new Usual[(aArgs.Length + 1)];
                // The name is uppercased before it goes into State.NoMethod and into the first
                // NoMethod argument, followed by the original arguments. If NoMethod also fails,
                // error 13 is raised with that uppercased name.
                cName = cName.ToUpperInvariant();
                State.NoMethod = cName;
                aNoMethArgs[0] = ((Usual)(cName));
                System.Array.Copy(aArgs, 0, aNoMethArgs, 1, aArgs.Length);
                result = Functions.SendHelper(Usual.ToObject(uObject), "NoMethod", aNoMethArgs, ref retVal);
                if ((result == false))
                {
                    throw Vulcan.Error.VOError(13u, "Send", "cName", 2, new Vulcan.__Array(new Vulcan.__Usual[] {((Vulcan.__Usual)(cName))}));
                }

            }

            return ((Usual)(retVal));
        }

        /// <summary>
        /// Tests only the first character: "10x" gives true, "2" gives false, and null or empty
        /// gives false.
        /// </summary>
        public static bool IsBDigit(string c)
        {
            bool __return = false;
            if ((string.IsNullOrEmpty(c) == false))
            {
                __return = ((c[0] == '0') || (c[0] == '1'));
            }

            return __return;
        }

        public static bool IsBDigit(PszString c)
        {
            bool __return = false;
            // A null pointer gives false without reading a character.
            if ((c != new PszString((string)(null))))
            {
                __return = ((c[0] == '0') || (c[0] == '1'));
            }

            return __return;
        }

        public static Error ErrorBuild(ErrorInfo errinfo)
        {
            return new Error(errinfo);
        }

        /// <summary>
        /// A missing file sets FError to 2 and returns false. A successful delete sets FError to 0.
        /// If the delete throws, the exception is swallowed, false is returned and FError keeps its
        /// previous value.
        /// </summary>
        public static bool FErase(string cFile)
        {
            bool lRet = false;
            try
            {
                if (!System.IO.File.Exists(cFile))
                {
                    FError(2);
                    return false;
                }
                System.IO.File.Delete(cFile);
                lRet = true;
                FError(0);

            }
            catch
            {
            }

            return lRet;
        }

        public static int Header()
        {
            // DBInfo is called with a one-element argument array that asks for the header size,
            // and its result is cast to int.
            Usual[] aArgs = new Usual[1];
            aArgs[0] = new Usual((object)Vulcan.RDD.DBInfo.DBI_GETHEADERSIZE);
            return ((int)(Functions.DBInfo(aArgs)));
        }

        /// <summary>
        /// Swaps the 16-bit halves: 0x12345678 becomes 0x56781234. The right shift is done on the
        /// unsigned value, so a negative input does not fill the low half with sign bits.
        /// </summary>
        public static int SwapLong(int i)
        {
            return ((int)(((i << 16) | ((int)(((uint)(i)) >> 16)))));
        }

        public static bool VODBFileGet(uint nFieldPos, string cFile)
        {
            bool rc = false;
            RDDBase o = Functions.CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBFILEGET");
            if (((object)(o) != null))
            {
                // The 1-based field position is converted to the 0-based index that GetValueFile
                // expects.
                rc = o.GetValueFile(((uint)((nFieldPos - 1))), cFile);
            }

            return rc;
        }

        /// <summary>
        /// With no workarea, previousOrder becomes "" and the result is false. Otherwise the order,
        /// and the bag name when one is given, are passed to OrderListFocus, and itmResult is
        /// returned as the previous order.
        /// </summary>
        public static bool VODBOrdSetFocus(string cOrdBag, Usual uOrder, ref string previousOrder)
        {
            bool rc = false;

            RDDBase o = Functions.CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBORDSETFOCUS");
            if ((o == null))
            {
                previousOrder = "";
            }
            else
            {
                DBORDERINFO info = new DBORDERINFO();
                info.itmOrder = Usual.ToObject(uOrder);
                if ((string.IsNullOrEmpty(cOrdBag) == false))
                {
                    info.sBagName = cOrdBag;
                }

                lock (o)
                {
                    rc = o.OrderListFocus(info);
                }

                previousOrder = ((string)(info.itmResult));
            }

            return rc;
        }

        /// <summary>
        /// Tries the entry assembly first, then every other loaded assembly in turn until
        /// InvokeGlobalFunction succeeds. If none succeeds, rc stays NIL. When there is no entry
        /// assembly, every loaded assembly is tried.
        /// </summary>
        public static Usual _CallClipFunc(string funcname, Array args)
        {
            Usual rc = Usual._NIL;

            Assembly asm = Assembly.GetEntryAssembly();
            if (((asm == null) || (Functions.InvokeGlobalFunction(asm, funcname, args, ref rc) == false)))
            {
                Assembly[] loaded = System.AppDomain.CurrentDomain.GetAssemblies();
                for (int i = 1; (i <= loaded.Length); i++)
                {
                    if ((loaded[(i - 1)] != asm))
                    {
                        if (Functions.InvokeGlobalFunction(loaded[(i - 1)], funcname, args, ref rc))
                        {
                            break;
                        }

                    }

                }

            }

            return rc;
        }

        [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
        public static unsafe bool FCommit(void* pHandle)
        {
            // FlushFileBuffers is the Win32 call that writes buffered data for the handle to disk.
            // NetErr records whether it failed.
            bool lSuccess = FlushFileBuffers(((System.IntPtr)(pHandle)));
            Functions.NetErr((lSuccess == false));
            return lSuccess;
        }

        /// <summary>
        /// Passing true to ObsoleteAttribute makes any call to this method a compile error; the
        /// body only returns 0.
        /// </summary>
        [System.ObsoleteAttribute("'MemGrpOpen()' is not supported", true)]
        public static uint MemGrpOpen()
        {
            return 0;
        }

        /// <summary>
        /// Sets the export mode through DBInfo before the field is written to the file. On failure
        /// DoError is called, but false is returned whatever the error handler returns.
        /// </summary>
        [Vulcan.Internal.ClipperCallingConventionAttribute(new string[] {"nFieldPos", "cFileName", "nMode"})]
        public static bool BLOBExport(params Usual[] a)
        {
            Usual nFieldPos = a == null || a.Length < 1 ? Usual._NIL : a[0];
            Usual cFileName = a == null || a.Length < 2 ? Usual._NIL : a[1];
            Usual nMode = a == null || a.Length < 3 ? Usual._NIL : a[2];
            Functions.DBInfo(((Usual)((int)Vulcan.RDD.DBInfo.DBI_BLOB_EXPORT_MODE)), nMode);
            bool lRet = Functions.VODBFileGet(((uint)(nFieldPos)), ((string)(cFileName)));
            if ((lRet == false))
            {
                Functions.DoError("BLOBEXPORT");
            }

            return lRet;
        }

        /// <summary>
        /// xNewVal goes in as the new value and is returned as whatever VODBRecordInfo leaves in
        /// it, so the caller gets the result of the query in the same argument.
        /// </summary>
        [Vulcan.Internal.ClipperCallingConventionAttribute(new string[] {"nOrdinal", "uRecID", "xNewVal"})]
        public static Usual DBRecordInfo(params Usual[] a)
        {
            Usual nOrdinal = a == null || a.Length < 1 ? Usual._NIL : a[0];
            Usual uRecID = a == null || a.Length < 2 ? Usual._NIL : a[1];
            Usual xNewVal = a == null || a.Length < 3 ? Usual._NIL : a[2];
            Functions.VODBRecordInfo(((uint)(nOrdinal)), uRecID, ref xNewVal);
            return xNewVal;
        }

        /// <summary>
        /// Math.Exp returns e raised to n; Math.Log above is the natural logarithm and gives NaN
        /// for negative input and negative infinity for 0.
        /// </summary>
        public static double Exp(double n)
        {
            return Math.Exp(n);
        }
    }
}
