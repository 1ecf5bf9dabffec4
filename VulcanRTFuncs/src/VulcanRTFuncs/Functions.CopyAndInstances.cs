/*
 * Runtime helper functions that cover several areas: number and time formatting, character tests,
 * file-search wrappers, reflective class instantiation, array copy and scan, and database workarea
 * commands. Most workarea functions follow one pattern. They get the current workarea from
 * CurrentWorkareaOrFail, fill an info structure, call the workarea object and return its boolean
 * result. When they reject an argument they record details in the shared State.ErrInfo through
 * SetErrorInfo instead of throwing. Functions marked ClipperCallingConvention take a params array
 * of __Usual and unpack it by position, so any missing argument keeps its default value. Setting
 * functions such as SetTimeSep and SetAMPM store their value in State and return the previous one.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Vulcan;
using Vulcan.Internal;
using Vulcan.RDD;
using Vulcan.Runtime;

namespace VulcanRTFuncs
{
    public sealed partial class Functions
    {
        /// <summary>
        /// Formats xd with exactly nDec digits after the decimal point, using the en-US number
        /// format so the separator does not depend on the current culture. For example, nDec=2
        /// builds the pattern "0.00", so 3.14159 becomes "3.14", while nDec=0 uses "0" and rounds
        /// to a whole number. The string is returned wrapped in a __Usual.
        /// </summary>
        internal static __Usual FormatNumber(double xd, uint nSize, uint nDec)
        {
            string cNum = "";
            // Looks up the en-US NumberFormatInfo on the first call only and keeps it in a shared
            // static field; later calls reuse that instance.
            if (CachedNumberFormat == null)
            {
                CachedNumberFormat = System.Globalization.CultureInfo.GetCultureInfo("en-us").NumberFormat;
            }
            if (nDec != 0)
            {
                StringBuilder zeroes = new StringBuilder("0.");
                // Appends nDec zero characters after "0.", so nDec=3 yields the pattern "0.000".
                zeroes.Append('0', (int)nDec);
                cNum = xd.ToString(zeroes.ToString(), (IFormatProvider)CachedNumberFormat);
            }
            else
            {
                cNum = xd.ToString("0", (IFormatProvider)CachedNumberFormat);
            }

            return (__Usual)cNum;
        }

        /// <summary>Gets the character associated with the specified character code</summary>
        /// <param name="dwChar">The character code.</param>
        /// <returns>Returns the character for the specified character code.</returns>
        /// <seealso cref="M:VulcanRTFuncs.Functions.Chr(System.UInt32)"/>
        public static string ChrW(uint dwChar)
        {
            // Code points above 65535 do not fit in one UTF-16 char, so they raise an argument
            // error that carries the offending value.
            if (dwChar > 65535)
            {
                throw Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:CHRW", "dwChar", 1u, new __Array(new __Usual[] { (__Usual)dwChar }));
            }
            // After the range check the mask leaves the value unchanged; for example, 65 yields
            // the one-character string "A".
            return Convert.ToChar((int)(dwChar & 65535)).ToString();
        }

        /// <summary>VODBBof function</summary>
        /// <returns>
        /// A <see cref="T:System.Boolean" />
        /// </returns>
        public static bool VODBBof()
        {
            bool res = false;
            // If no workarea is current, CurrentWorkareaOrFail gives null and res stays false.
            RDDBase oDB = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBBOF");
            if (oDB != null)
            {
                // Bof reports the flag through the ref parameter rather than as a return value.
                oDB.Bof(ref res);
            }
            return res;
        }

        /// <summary>FFirst function</summary>
        /// <param name="pszFile"></param>
        /// <param name="wAttr"></param>
        /// <returns>
        /// A <see cref="T:System.Boolean" />
        /// </returns>
        /// <seealso cref="M:VulcanRTFuncs.Functions.FNext(System.String@)" />
        public static bool FFirst(PszString pszFile, uint wAttr)
        {
            // Converts the PszString to a managed string and then follows the same path as the
            // string overload. FDate and FTime below query the same FileSearch class.
            return FileSearch.FFirst(Psz2String(pszFile), wAttr);
        }

        /// <summary>FFirst function</summary>
        /// <param name="sFile"></param>
        /// <param name="wAttr"></param>
        /// <returns>
        /// A <see cref="T:System.Boolean" />
        /// </returns>
        /// <seealso cref="M:VulcanRTFuncs.Functions.FNext(System.String@)" />
        public static bool FFirst(string sFile, uint wAttr)
        {
            return FileSearch.FFirst(sFile, wAttr);
        }

        /// <summary>SetTimeSep function</summary>
        /// <param name="n"></param>
        /// <returns>
        /// A <see cref="T:System.UInt32" />
        /// </returns>
        public static uint SetTimeSep(uint n)
        {
            // Returns the previous separator so a caller can restore it afterwards.
            uint nOldSep = State.TimeSep;
            State.TimeSep = n;
            return nOldSep;
        }

        /// <summary>__Run function</summary>
        /// <param name="cmd"></param>
        /// <returns>
        /// A <see cref="T:System.Void" />
        /// </returns>
        public static void __run(string cmd)
        {
            // Splits cmd into a program and its arguments, then starts the process without waiting
            // for it. A null or empty cmd does nothing.
            string args = "";
            if (!string.IsNullOrEmpty(cmd))
            {
                int nIdx;
                // For a quoted program, the program is the text between the opening quote and the
                // next quote, and everything after the closing quote becomes the arguments. For
                // example, "\"C:\\My App\\a.exe\" -x" gives program C:\My App\a.exe and args "
                // -x". If there is no closing quote, cmd is passed on whole, quote included.
                if (cmd.StartsWith("\""))
                {
                    nIdx = cmd.IndexOf('"', 1);
                    if (nIdx > -1)
                    {
                        args = cmd.Substring(nIdx + 1);
                        cmd = cmd.Substring(1, nIdx - 1);
                    }
                }
                else
                {
                    // For an unquoted program the split happens at the first space, so "notepad
                    // a.txt" gives program "notepad" and args "a.txt".
                    nIdx = cmd.IndexOf(' ');
                    if (nIdx > -1)
                    {
                        args = cmd.Substring(nIdx + 1);
                        cmd = cmd.Substring(0, nIdx);
                    }
                }
                // The one-argument Process.Start overload is used whenever nothing follows the
                // program name.
                if (!string.IsNullOrEmpty(args))
                {
                    Process.Start(cmd, args);
                }
                else
                {
                    Process.Start(cmd);
                }
            }
        }

        /// <summary>VODBSetRelation function</summary>
        /// <param name="cAlias"></param>
        /// <param name="uCobKey"></param>
        /// <param name="cKey"></param>
        /// <returns>
        /// A <see cref="T:System.Boolean" />
        /// </returns>
        public static bool VODBSetRelation(string cAlias, __Usual uCobKey, string cKey)
        {
            // Links the current workarea (the parent) to the workarea found by alias (the child)
            // and returns the parent's SetRel result.
            bool lRet = false;
            RDDBase oChild = null;
            RDDBase oParent = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBSETRELATION");
            if (oParent != null)
            {
                // Thanks to short-circuit evaluation, oChild is assigned only when cAlias is
                // non-empty. An empty or unknown alias records error info and returns false
                // without throwing.
                if (string.IsNullOrEmpty(cAlias) || (oChild = GetAreaByAlias(cAlias)) == null)
                {
                    SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBSETRELATION", (uint)SubCodes.EDB_SETRELATION, "cAlias", 1u, new __Array(new __Usual[] { (__Usual)cAlias }));
                }
                else
                {
                    DBRELINFO relInfo = new DBRELINFO();
                    // The key may arrive as any __Usual; ConvertToCodeBlock turns it into the
                    // codeblock the relation evaluates.
                    relInfo.itmCobExpr = ConvertToCodeBlock(uCobKey);
                    relInfo.lpaParent = oParent;
                    relInfo.lpaChild = oChild;
                    // The key text is stored trimmed and left unset when empty.
                    if (!string.IsNullOrEmpty(cKey))
                    {
                        relInfo.abKey = cKey.Trim();
                    }
                    lRet = oParent.SetRel(relInfo);
                }
            }
            return lRet;
        }

        /// <summary>VODBUnlock function</summary>
        /// <param name="uRecID"></param>
        /// <returns>
        /// A <see cref="T:System.Boolean" />
        /// </returns>
        public static bool VODBUnlock(__Usual uRecID)
        {
            bool lRet = false;
            RDDBase oDB = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBUNLOCK");
            if (oDB != null)
            {
                // Locking on the workarea object serialises this unlock with other code in this
                // file that locks the same workarea, namely VODBOrdCreate and VODBOrdListAdd.
                lock (oDB)
                {
                    // The record id is unwrapped from __Usual to a plain object before it reaches
                    // the workarea.
                    lRet = oDB.Unlock(__Usual.ToObject(uRecID));
                }
            }
            return lRet;
        }

        /// <summary>CreateInstance function</summary>
        /// <param name="cClassName"></param>
        /// <returns>
        /// A <see cref="T:System.Object" />
        /// </returns>
        /// <remarks>Note: The <b>cClassName</b> parameter is declared as passed by value. 
        /// This means that any changes inside the function to the argument's value do not 
        /// have an effect on passed argument itself.<br /><br /><i>(Compiler generated signature comment:<br />CREATEINSTANCE( cClassName )</i></remarks>
        [ClipperCallingConvention(new string[] { "cClassName" })]
        public static object CreateInstance(params __Usual[] a)
        {
            // cClassName(1)
            __Usual cClassName = default(__Usual);
            // The first argument names the class. Any further arguments are forwarded to its
            // constructor.
            if (a != null && a.Length > 0)
            {
                cClassName = a[0];
            }
            // Only a symbol or a string is accepted as the class name; any other type raises a
            // data type error.
            if (!cClassName.IsSymbol && !cClassName.IsString)
            {
                throw Error.DataTypeError("CreateInstance", "cClassName", 1u, new __Array(new __Usual[] { cClassName }));
            }
            object oRet;
            // When __FindClass cannot resolve the name, VOError 27 is thrown with the name as its
            // argument.
            Type oType = __FindClass((string)cClassName);
            if (oType == null)
            {
                throw Error.VOError(27u, "CreateInstance", "cClassName", 1u, new __Array(new __Usual[] { cClassName }));
            }
            ConstructorInfo[] aConstructors = oType.GetConstructors();
            int nPCount = a != null ? a.Length : 0;
            // A class with more than one public constructor is rejected, because the code does not
            // choose between overloads.
            if (aConstructors.Length > 1)
            {
                throw Error.VOError(56u, "CreateInstance", "cClassName", 0u, new __Array(new __Usual[0]));
            }
            // The constructor is called in one of three ways. A constructor marked
            // ClipperCallingConvention receives arguments 2..n packed into one __Usual[] as its
            // single params argument. For example, CreateInstance("Foo", 1, "x") gives nPCount=3
            // and args={1,"x"}, which is invoked as object[]{args}.
            if (aConstructors[0].IsDefined(typeof(ClipperCallingConventionAttribute), false))
            {
                __Usual[] args = new __Usual[nPCount - 1];
                for (int dwCount = 2; dwCount <= nPCount; dwCount++)
                {
                    // __GetFParam__ takes a 1-based position, so argument position 2 lands in
                    // args[0].
                    args[dwCount - 2] = __GetFParam__((uint)dwCount, a);
                }
                try
                {
                    oRet = aConstructors[0].Invoke(new object[] { args });
                }
                catch (Exception e)
                {
                    // Any exception from the constructor call is rethrown as VOError 13, with the
                    // passed arguments attached and the original exception kept as inner.
                    throw Error.VOError(13u, "CreateInstance", "", 0u, new __Array(args), e);
                }
            }
            else if (aConstructors[0].IsDefined(typeof(CompilerGeneratedAttribute), false))
            {
                oRet = aConstructors[0].Invoke((object[])null);
            }
            else
            {
                // other ctors
                object[] args = new object[nPCount - 1];
                // In the remaining case each __Usual is unwrapped to a plain object and passed by
                // position. Reflection then requires the count and types to match the constructor
                // signature; a mismatch throws and is reported through the same VOError 13 path.
                for (int dwCount = 2; dwCount <= nPCount; dwCount++)
                {
                    args[dwCount - 2] = __Usual.ToObject(__GetFParam__((uint)dwCount, a));
                }
                try
                {
                    oRet = aConstructors[0].Invoke(args);
                }
                catch (Exception e)
                {
                    throw Error.VOError(13u, "CreateInstance", "", 0u, new __Array(args), e);
                }
            }
            return oRet;
        }

        /// <summary>DBFieldInfo function</summary>
        /// <param name="nOrdinal"></param>
        /// <param name="nPos"></param>
        /// <param name="xNewVal"></param>
        /// <returns>
        /// A <see cref="T:System.Object" />
        /// </returns>
        [ClipperCallingConvention(new string[] { "nOrdinal", "nPos", "xNewVal" })]
        public static __Usual DBFieldInfo(params __Usual[] a)
        {
            // nOrdinal(1), nPos(2), xNewVal(3)
            __Usual nOrdinal = default(__Usual), nPos = default(__Usual), xNewVal = default(__Usual);
            // Fills nOrdinal, nPos and xNewVal in order as far as the array reaches; the others
            // stay at their default value.
            if (a != null && a.Length > 0)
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

            __Usual oRet;
            // VODBFieldInfo reads or updates the field information through the ref parameter
            // xNewVal. On failure DoError is called but its result is discarded, and xNewVal is
            // returned either way.
            if (!VODBFieldInfo((uint)nOrdinal, (uint)nPos, ref xNewVal))
            {
                DoError("DBFIELDINFO");
            }
            oRet = xNewVal;
            return oRet;
        }

        /// <summary>CParamCount function</summary>
        /// <param name="cbBlock"></param>
        /// <returns>
        /// A <see cref="T:System.Object" />
        /// </returns>
        public static __Usual CParamCount(Codeblock cbBlock)
        {
            // A null codeblock raises a null-argument error instead of a NullReferenceException.
            // Otherwise the block's own parameter count is returned wrapped in a __Usual.
            if (cbBlock == null)
            {
                throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:CPARAMCOUNT", "cbBlock", 1u);
            }
            return (__Usual)cbBlock.PCount();
        }

        /// <summary>FDate function</summary>
        /// <returns>
        /// A <see cref="T:Vulcan.__VODate" />
        /// </returns>
        public static __VODate FDate()
        {
            return FileSearch.FDate();
        }

        /// <summary>IsUpper function</summary>
        /// <param name="c"></param>
        /// <returns>
        /// A <see cref="T:System.Boolean" />
        /// </returns>
        public static bool IsUpper(string c)
        {
            bool lIsUpper = false;
            // Only the first character is tested: "Ab" gives true, while null or an empty string
            // gives false.
            if (!string.IsNullOrEmpty(c))
            {
                lIsUpper = char.IsUpper(c, 0);
            }
            return lIsUpper;
        }

        /// <summary>IsUpper function</summary>
        /// <param name="c"></param>
        /// <returns>
        /// A <see cref="T:System.Boolean" />
        /// </returns>
        public static bool IsUpper(PszString c)
        {
            bool lIsUpper = false;
            // A PszString equal to one built from null counts as empty and gives false. Otherwise
            // the first byte is widened to a char and tested.
            if (c != new PszString((string)null))
            {
                lIsUpper = char.IsUpper((char)c[0u]);
            }
            return lIsUpper;
        }

        /// <summary>
        /// The debugger steps over this wrapper, which only pops the current workarea on the shared
        /// State.
        /// </summary>
        [DebuggerStepThrough]
        public static void __popWorkarea()
        {
            State.PopCurrentWorkarea();
        }

        /// <summary>CollectCount function</summary>
        /// <returns>
        /// A <see cref="T:System.UInt32" />
        /// </returns>
        [Obsolete("'CollectCount()' is not supported", true)]
        public static uint CollectCount()
        {
            // Obsolete with error=true, so any compiled call fails to build; the body returns 0
            // for callers that reach it by other means.
            return 0;
        }

        /// <summary>
        /// Walks 1-based positions of cString and evaluates cbBlock with each character (as an
        /// object) and its position. The method returns cString itself.
        /// </summary>
        internal static string _SEvalHelper(string cString, Codeblock cbBlock, int nStart, int nCount)
        {
            int len;
            string cRes = "";
            len = cString.Length;

            // A start of zero throws an argument error. When nCount is zero, no characters are
            // visited.
            if (nStart == 0)
            {
                throw Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:_SEVALHELPER", "nStart", 3u, SR.GetString("ArgCannotBeZero"), new __Array(new __Usual[] { (__Usual)nStart }));
            }
            if (nCount != 0)
            {
                // A negative start counts from the end: with len=5, nStart=-1 becomes 5 and
                // nStart=-2 becomes 4.
                if (nStart < 0)
                {
                    // Convert from negative to positive
                    nStart = len + 1 + nStart;
                }
                if (nCount > 0) // Forward
                {
                    // The forward walk is clipped at the string end. For example, nStart=2,
                    // nCount=3, len=5 visits positions 2, 3 and 4.
                    for (int n = nStart; n <= Math.Min(nStart + (nCount - 1), len); n++)
                    {
                        Eval(cbBlock, new __Usual[] { new __Usual((object)cString[n - 1]), (__Usual)n });
                        cRes = cRes + cString[n - 1].ToString();
                    }
                }
                else // Backward
                {
                    // The backward walk stops at position 1. For example, nStart=5, nCount=-2 runs
                    // down to Max(1, 4), so it visits 5 then 4.
                    for (int n = nStart; n >= Math.Max(1, nStart + nCount + 1); n--)
                    {
                        Eval(cbBlock, new __Usual[] { new __Usual((object)cString[n - 1]), (__Usual)n });
                        cRes = cRes + cString[n - 1].ToString();
                    }
                }
            }
            return cString;
        }

        /// <summary>DynToOldSpace function</summary>
        /// <param name="u"></param>
        /// <returns>
        /// A <see cref="T:System.Object" />
        /// </returns>
        [Obsolete("DynToOldSpace() is not supported", true)]
        public static __Usual DynToOldSpace(__Usual u)
        {
            return __Usual._NIL;
        }

        /// <summary>FGets function</summary>
        /// <param name="pHandle"></param>
        /// <returns>
        /// A <see cref="T:System.String" />
        /// </returns>
        public static unsafe string FGets(void* pHandle)
        {
            // Both FGets overloads pass straight through to FReadLine with the same handle.
            return FReadLine(pHandle);
        }

        /// <summary>FGets function</summary>
        /// <param name="pHandle"></param>
        /// <param name="dwCount"></param>
        /// <returns>
        /// A <see cref="T:System.String" />
        /// </returns>
        public static unsafe string FGets(void* pHandle, uint dwCount)
        {
            return FReadLine(pHandle, dwCount);
        }

        /// <summary>IsNumeric function</summary>
        /// <param name="u"></param>
        /// <returns>
        /// A <see cref="T:System.Boolean" />
        /// </returns>
        public static bool IsNumeric(__Usual u)
        {
            return u.IsNumeric;
        }

        /// <summary>SetAMPM function</summary>
        /// <returns>
        /// A <see cref="T:System.Boolean" />
        /// </returns>
        public static bool SetAMPM()
        {
            // Reads the AM/PM setting without changing it.
            return State.AmPm;
        }

        /// <summary>SetAMPM function</summary>
        /// <param name="l"></param>
        /// <returns>
        /// A <see cref="T:System.Boolean" />
        /// </returns>
        public static bool SetAMPM(bool l)
        {
            // Stores the new AM/PM flag and returns the previous one.
            bool lRet = State.AmPm;
            State.AmPm = l;
            return lRet;
        }

        /// <summary>TString function</summary>
        /// <param name="nSeconds"></param>
        /// <returns>
        /// A <see cref="T:System.String" />
        /// </returns>
        public static string TString(__Usual nSeconds)
        {
            string cRet;
            // NIL formats as 0:0:0 and floats are rounded to whole seconds. Integers are formatted
            // directly, and any other type gives an empty string.
            if (nSeconds.IsNil)
            {
                cRet = _TimeString(0, 0, 0, SetAMPM(), GetAMExt(), GetPMExt());
            }
            else if (nSeconds.IsFloat)
            {
                cRet = TString((__VOFloat)nSeconds);
            }
            else if (nSeconds.IsInteger)
            {
                cRet = TString((uint)nSeconds);
            }
            else
            {
                cRet = "";
            }
            return cRet;
        }

        /// <summary>TString function</summary>
        /// <param name="nSeconds"></param>
        /// <returns>
        /// A <see cref="T:System.String" />
        /// </returns>
        public static string TString(__VOFloat nSeconds)
        {
            // Rounds half to even before the uint cast, so 2.5 seconds becomes 2 and 3.5 becomes
            // 4.
            return TString((uint)Math.Round((double)nSeconds, MidpointRounding.ToEven));
        }

        /// <summary>TString function</summary>
        /// <param name="nSeconds"></param>
        /// <returns>
        /// A <see cref="T:System.String" />
        /// </returns>
        public static string TString(int nSeconds)
        {
            // The int is cast straight to uint and formatted by the uint overload.
            return TString((uint)nSeconds);
        }

        /// <summary>TString function</summary>
        /// <param name="seconds"></param>
        /// <returns>
        /// A <see cref="T:System.String" />
        /// </returns>
        public static string TString(uint seconds)
        {
            // seconds(1)
            seconds = seconds % 86400;
            // The earlier modulo wraps values past one day, so 90061 becomes 3661. That splits
            // into hour 1, then minute 1 from the remaining 61, then second 1.
            uint hour = seconds / 3600;
            seconds = seconds % 3600;
            uint minute = seconds / 60;
            seconds = seconds % 60;
            // The hour, minute and second are formatted with the current AM/PM setting and the
            // AM/PM suffixes.
            return _TimeString((int)hour, (int)minute, (int)seconds, SetAMPM(), GetAMExt(), GetPMExt());
        }

        /// <summary>QQOut function</summary>
        /// <param name="o"></param>
        public static void QQOut(__Usual o)
        {
            // Writes the value's string form to the console with no trailing newline.
            Console.Write(AsString(o));
        }

        /// <summary>QQOut function</summary>
        /// <param name="o"></param>
        public static void QQOut(params __Usual[] o)
        {
            // Writes each value with one space between values and none after the last; an empty
            // array writes nothing.
            int n = o.Length;
            for (int i = 1; i <= n; i++)
            {
                QQOut(o[i - 1]);
                if (i < n)
                {
                    Console.Write(" ");
                }
            }
        }

        /// <summary>DynToOldSpaceArray function</summary>
        /// <param name="a"></param>
        /// <returns>
        /// A <see cref="T:Vulcan.__Array" />
        /// </returns>
        [Obsolete("DynToOldSpaceArray() is not supported", true)]
        public static __Array DynToOldSpaceArray(__Array a)
        {
            return null;
        }

        /// <summary>FTime function</summary>
        /// <returns>
        /// A <see cref="T:System.String" />
        /// </returns>
        public static string FTime()
        {
            return FileSearch.FTime();
        }

        /// <summary>FieldPutArea function</summary>
        /// <param name="wa"></param>
        /// <param name="symField"></param>
        /// <param name="uValue"></param>
        /// <returns>
        /// A <see cref="T:System.Object" />
        /// </returns>
        public static __Usual FieldPutArea(uint wa, __Symbol symField, __Usual uValue)
        {
            // Temporarily selects workarea wa, writes the field named by symField there, and
            // returns FieldPut's result.
            uint wOldArea = VODBGetSelect();
            __Usual uReturn;
            try
            {
                VODBSetSelect((int)wa);
                uint nPos = FieldPosSym(symField);
                // A position of 0 means the field name was not found, which raises a database
                // error carrying the symbol.
                if (nPos == 0)
                {
                    VODBSetSelect((int)wOldArea);
                    throw Error.VODBError(ErrorCode.Base_Argument, (uint)SubCodes.EDB_FIELDNAME, new __Array(new __Usual[] { (__Usual)symField }));
                }
                uReturn = FieldPut(new __Usual[] { (__Usual)nPos, uValue });
            }
            finally
            {
                // The finally block restores the original selection even when FieldPut or the
                // field lookup throws.
                VODBSetSelect((int)wOldArea);
            }
            return uReturn;
        }

        /// <summary>DBSetFilter function</summary>
        /// <param name="cbFilter"></param>
        /// <param name="cFilter"></param>
        /// <returns>
        /// A <see cref="T:System.Boolean" />
        /// </returns>
        [ClipperCallingConvention(new string[] { "cbFilter", "cFilter" })]
        public static bool DBSetFilter(params __Usual[] a)
        {
            bool lRet;
            // cbFilter(1), cFilter(2)
            __Usual cbFilter = default(__Usual), cFilter = default(__Usual);
            if (a != null && a.Length > 0)
            {
                cbFilter = a[0];
                if (a.Length > 1)
                {
                    cFilter = a[1];
                }
            }

            // When no filter text is given, the stored text becomes "UNKNOWN"; the codeblock alone
            // defines the filter.
            if (IsNil(cFilter))
            {
                cFilter = (__Usual)"UNKNOWN";
            }
            // cbFilter is cast to Codeblock, so a non-codeblock argument fails here before any
            // workarea is touched.
            lRet = VODBSetFilter((Codeblock)cbFilter, (string)cFilter);
            if (!lRet)
            {
                // On failure, DoError's return value converted to bool becomes the result.
                lRet = (bool)DoError("DBSETFILTER");
            }
            return lRet;
        }

        /// <summary>Crypt function</summary>
        /// <param name="sSource"></param>
        /// <param name="sKey"></param>
        /// <returns>
        /// A <see cref="T:System.String" />
        /// </returns>
        public static unsafe string Crypt(string sSource, string sKey)
        {
            // An empty source is returned as it is, without allocating.
            if (sSource.Length > 0)
            {
                // Both strings are copied to unmanaged buffers without encoding conversion. Crypt4
                // then rewrites the source buffer in place using the key, and the same number of
                // bytes is read back before both buffers are freed.
                PszString ptrSource = __String2MemNoEncoding(sSource);
                PszString ptrKey = __String2MemNoEncoding(sKey);
                Crypt4((byte*)ptrSource, (byte*)ptrKey, (uint)sSource.Length, (uint)sKey.Length);
                sSource = __Mem2StringNoEncoding(ptrSource, (uint)sSource.Length);
                MemFree((void*)ptrSource);
                MemFree((void*)ptrKey);
            }
            return sSource;
        }

        /// <summary>Pow function</summary>
        /// <param name="nBase"></param>
        /// <param name="nExponent"></param>
        /// <returns>
        /// A <see cref="T:System.Double" />
        /// </returns>
        public static double Pow(double nBase, double nExponent)
        {
            return Math.Pow(nBase, nExponent);
        }

        /// <summary>Bin2Ptr function</summary>
        /// <param name="c"></param>
        /// <returns>
        /// A <see cref="T:System.IntPtr" />
        /// </returns>
        public static unsafe void* Bin2Ptr(string c)
        {
            // Converts the string through Bin2L to an integer and reinterprets that integer as a
            // pointer.
            return (void*)Bin2L(c);
        }

        /// <summary>ValType function</summary>
        /// <param name="u"></param>
        /// <returns>
        /// A <see cref="T:System.String" />
        /// </returns>
        public static string ValType(__Usual u)
        {
            return u.ValType;
        }

        /// <summary>ErrorFunc function</summary>
        /// <param name="ptrErrInfo"></param>
        /// <returns>
        /// A <see cref="T:System.Object" />
        /// </returns>
        [Obsolete("ErrorFunc() is not supported", true)]
        public static unsafe __Usual ErrorFunc(void* ptrErrInfo)
        {
            return __Usual._NIL;
        }

        /// <summary>
        /// Returns the 1-based position of the first element that __InexactEquals seekVal, or 0 if
        /// none matches. At most nCount elements are checked, so nCount=0 returns 0 at once.
        /// </summary>
        internal static uint ScanArrayForValue(__Array a, __Usual seekVal, uint nStart, uint nCount, uint nSize)
        {
            uint res = 0;
            // Direction depends on how nStart compares with nSize. If nStart is smaller, the scan
            // goes forward: nStart=2, nSize=5, nCount=2 checks elements 2 and 3. Otherwise it goes
            // backward down to nSize: nStart=5, nSize=1, nCount=3 checks 5, 4 and 3.
            if (nStart < nSize)
            {
                for (uint n = nStart; n <= nSize; n++)
                {
                    if (nCount != 0)
                    {
                        if (__Usual.__InexactEquals(a.__GetElement((int)n - 1), seekVal))
                        {
                            res = n;
                            break;
                        }
                        nCount--;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            else
            {
                for (uint n = nStart; n >= nSize; n--)
                {
                    if (nCount != 0)
                    {
                        if (__Usual.__InexactEquals(a.__GetElement((int)n - 1), seekVal))
                        {
                            res = n;
                            break;
                        }
                        nCount--;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            return res;
        }

        /// <summary>AbsInt function</summary>
        /// <param name="n"></param>
        /// <returns>
        /// A <see cref="T:System.Int32" />
        /// </returns>
        public static int AbsInt(int n)
        {
            // Math.Abs throws OverflowException for int.MinValue, whose positive value does not
            // fit in an int.
            return Math.Abs(n);
        }

        /// <summary>ACopy function</summary>
        /// <param name="uSource"></param>
        /// <param name="uTarget"></param>
        /// <param name="uStart"></param>
        /// <param name="uCount"></param>
        /// <param name="uTargetPos"></param>
        /// <returns>
        /// A <see cref="T:Vulcan.__Array" />
        /// </returns>
        [ClipperCallingConvention(new string[] { "uSource", "uTarget", "uStart", "uCount", "uTargetPos" })]
        public static __Array ACopy(params __Usual[] a)
        {
            // aSource(1), aTarget(2), uStart(3), uCount(4), uTargetPos(5)
            __Usual uSource = default(__Usual), uTarget = default(__Usual), uStart = default(__Usual), uCount = default(__Usual), uTargetPos = default(__Usual);
            // Unpacks up to five positional arguments; any the caller leaves out stay at their
            // default value.
            if (a != null && a.Length > 0)
            {
                uSource = a[0];
                if (a.Length > 1)
                {
                    uTarget = a[1];
                    if (a.Length > 2)
                    {
                        uStart = a[2];
                        if (a.Length > 3)
                        {
                            uCount = a[3];
                            if (a.Length > 4)
                            {
                                uTargetPos = a[4];
                            }
                        }
                    }
                }
            }
            // nPCount counts every passed slot, so an optional argument counts as given even when
            // it is NIL. In that case the IsNumeric checks below keep the default.
            int nPCount = a != null ? a.Length : 0;

            __Array aSource;
            // Both source and target must be arrays; otherwise an argument error names the failing
            // argument and its position.
            if (IsArray(uSource))
            {
                aSource = (__Array)uSource;
            }
            else
            {
                throw Error.ArgumentError("ACopy", "aSource", 1u, new __Array(new __Usual[] { uSource }));
            }
            __Array aDest;
            if (IsArray(uTarget))
            {
                aDest = (__Array)uTarget;
            }
            else
            {
                throw Error.ArgumentError("ACopy", "aTarget", 2u, new __Array(new __Usual[] { uTarget }));
            }
            // Get Defaults
            int nLow;
            // By default the whole source is copied to the target starting at position 1. An empty
            // source copies nothing and returns the target unchanged.
            int nHigh = aSource.Length;
            if (nHigh > 0)
            {
                nLow = 1;
                if (nPCount > 2)
                {
                    if (IsNumeric(uStart))
                    {
                        nLow = (int)uStart;
                        // A negative start moves to the last element, and a start past the end is
                        // clamped to the length.
                        if (nLow < 0)
                        {
                            nLow = aSource.Length;
                        }
                        else
                        {
                            nLow = Math.Min(nLow, aSource.Length);
                        }
                    }
                }
                if (nPCount > 3)
                {
                    if (IsNumeric(uCount))
                    {
                        int cnt = (int)uCount;
                        if (cnt > 0)
                        {
                            // A positive count ends the range at the start plus count minus 1,
                            // clipped to the source length: length 10, start 3, count 4 copies
                            // 3..6.
                            nHigh = Math.Min(nHigh, nLow + cnt - 1);
                        }
                        else
                        {
                            // A count of zero or less gives an end below the start, floored at 1,
                            // so the copy runs backward. For example, start 5, count -2 gives end
                            // 2 and copies elements 5, 4, 3, 2; start 3, count 0 gives end 2 and
                            // copies 3 then 2.
                            nHigh = Math.Max(1, nLow + cnt - 1);
                        }
                    }
                }
                int nTarget = 1;
                int nTargetHigh = aDest.Length;
                if (nPCount > 4)
                {
                    if (IsNumeric(uTargetPos))
                    {
                        // The target position is clamped into 1..target length, so 0 becomes 1 and
                        // 99 becomes 5 for a five-element target. With an empty target it becomes
                        // 1, but the loop does not run.
                        nTarget = (int)uTargetPos;
                        nTarget = Math.Min(nTarget, nTargetHigh);
                        nTarget = Math.Max(1, nTarget);
                    }
                }
                // A start below the end copies forward; otherwise the copy runs backward, which
                // also handles a one-element range where start equals end.
                if (nLow < nHigh)
                {
                    // Copying stops at whichever comes first: the end of the source range or the
                    // end of the target.
                    for (int nCount = nLow; nCount <= nHigh && nTarget <= nTargetHigh; nCount++)
                    {
                        aDest.__SetElement(aSource.__GetElement(nCount - 1), nTarget++ - 1);
                        if (nTarget > nTargetHigh)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    for (int nCount = nLow; nCount >= nHigh && nTarget <= nTargetHigh; nCount--)
                    {
                        aDest.__SetElement(aSource.__GetElement(nCount - 1), nTarget++ - 1);
                        if (nTarget > nTargetHigh)
                        {
                            break;
                        }
                    }
                }
            }
            // The target array passed in is filled in place and returned; no new array is created.
            return aDest;
        }

        /// <summary>SetWipeDynSpace function</summary>
        /// <param name="iWipe"></param>
        /// <returns>
        /// A <see cref="T:System.Boolean" />
        /// </returns>
        [Obsolete("'SetWipeDynSpace()' is not supported and has no effect", false)]
        public static bool SetWipeDynSpace(bool iWipe)
        {
            // Obsolete with error=false, so calls still compile; the call changes nothing and
            // returns false.
            return false;
        }

        /// <summary>__AllocNames function</summary>
        /// <param name="aStru"></param>
        /// <returns>
        /// A <see cref="T:Vulcan._FIELDNAMES" />
        /// </returns>
        public static _FIELDNAMES __allocNames(__Array aStru)
        {
            // Wraps the structure array in a _FIELDNAMES instance, passing false as its second
            // argument.
            return new _FIELDNAMES(aStru, false);
        }

        /// <summary>ClassList function</summary>
        /// <returns>
        /// A <see cref="T:Vulcan.__Array" />
        /// </returns>
        public static __Array ClassList()
        {
            __Array array;

            array = new __Array(new __Usual[0]);
            // Enumerates every assembly loaded in the current AppDomain and adds the short name of
            // each public top-level type as a symbol. Nested public types are left out because
            // Type.IsPublic is false for them. Equal names from different namespaces appear more
            // than once. If GetTypes cannot load an assembly's types, its exception propagates to
            // the caller.
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (Type type in assembly.GetTypes())
                {
                    if (type.IsPublic)
                    {
                        AAdd(array, (__Usual)(__Symbol)type.Name);
                    }
                }
            }
            return array;
        }

        /// <summary>VODBSetFilter function</summary>
        /// <param name="uCobFilter"></param>
        /// <param name="cFilter"></param>
        /// <returns>
        /// A <see cref="T:System.Boolean" />
        /// </returns>
        public static bool VODBSetFilter(Codeblock uCobFilter, string cFilter)
        {
            // uCobFilter(1), cFilter(2)

            bool lOk = false;
            // Without a current workarea the function returns false.
            RDDBase oWorkArea = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBSETFILTER");
            if (oWorkArea != null)
            {
                DBFILTERINFO filterInfo;
                filterInfo = default(DBFILTERINFO);
                filterInfo.abFilterText = cFilter;
                filterInfo.itmCobExpr = ConvertToCodeBlock((__Usual)uCobFilter);
                // The codeblock is test-compiled against the workarea before anything is applied.
                // If the test fails, error info is recorded, false is returned and the workarea's
                // filter is left as it was.
                lOk = TestCompileFilter(oWorkArea, uCobFilter);
                if (!lOk)
                {
                    SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBSETFILTER", (uint)SubCodes.EDB_SETFILTER);
                }
                else
                {
                    oWorkArea.SetFilter(filterInfo);
                }
            }
            return lOk;
        }

        /// <summary>CharMix function</summary>
        /// <param name="cOdd"></param>
        /// <param name="cEven"></param>
        /// <returns>
        /// A <see cref="T:System.String" />
        /// </returns>
        public static string CharMix(string cOdd, string cEven)
        {
            // cOdd(1), cEven(2)
            int n = 0;
            // Interleaves the two strings: each character of cOdd is followed by the next
            // character of cEven, and cEven starts again from its first character when used up.
            // For example, "ABC" and "xy" give "AxByCx". An empty cEven or an empty cOdd gives "".
            if (cEven.Length == 0)
            {
                return "";
            }
            else
            {
                // The output always has exactly twice as many characters as cOdd, so the capacity
                // is set to that up front.
                StringBuilder cOut = new StringBuilder(cOdd.Length * 2);
                int nMax = cOdd.Length - 1;
                int nEvenMax = cEven.Length - 1;
                for (int i = 0; i <= nMax; i++)
                {
                    cOut.Append(cOdd[i]);
                    if (n > nEvenMax)
                    {
                        n = 0;
                    }
                    cOut.Append(cEven[n++]);
                }
                return cOut.ToString();
            }
        }

        /// <summary>DBCloseAll function</summary>
        /// <returns>
        /// A <see cref="T:System.Boolean" />
        /// </returns>
        public static bool DBCloseAll()
        {
            // Closes all workareas through VODBCloseAll and returns false whatever happens.
            VODBCloseAll();
            return false;
        }

        /// <summary>SEvalA function</summary>
        /// <param name="cString"></param>
        /// <param name="cbBlock"></param>
        /// <returns>
        /// A <see cref="T:System.String" />
        /// </returns>
        [Obsolete("SEvalA is not supported - strings in .NET are immutable", true)]
        public static string SEvalA(string cString, Codeblock cbBlock)
        {
            // All four SEvalA overloads are obsolete with error=true and just return an empty
            // string.
            return "";
        }

        /// <summary>SEvalA function</summary>
        /// <param name="cString"></param>
        /// <param name="cbBlock"></param>
        /// <param name="nStart"></param>
        /// <returns>
        /// A <see cref="T:System.String" />
        /// </returns>
        [Obsolete("SEvalA is not supported - strings in .NET are immutable", true)]
        public static string SEvalA(string cString, Codeblock cbBlock, int nStart)
        {
            return "";
        }

        /// <summary>SEvalA function</summary>
        /// <param name="cString"></param>
        /// <param name="cbBlock"></param>
        /// <param name="nStart"></param>
        /// <param name="nCount"></param>
        /// <returns>
        /// A <see cref="T:System.String" />
        /// </returns>
        [Obsolete("SEvalA is not supported - strings in .NET are immutable", true)]
        public static string SEvalA(string cString, Codeblock cbBlock, __Usual nStart, __Usual nCount)
        {
            return "";
        }

        /// <summary>SEvalA function</summary>
        /// <param name="cString"></param>
        /// <param name="cbBlock"></param>
        /// <param name="nStart"></param>
        /// <param name="nCount"></param>
        /// <returns>
        /// A <see cref="T:System.String" />
        /// </returns>
        [Obsolete("SEvalA is not supported - strings in .NET are immutable", true)]
        public static string SEvalA(string cString, Codeblock cbBlock, int nStart, int nCount)
        {
            return "";
        }

        /// <summary>Str2 function</summary>
        /// <param name="nNumber"></param>
        /// <param name="nLength"></param>
        /// <returns>
        /// A <see cref="T:System.String" />
        /// </returns>
        public static string Str2(__VOFloat nNumber, uint nLength)
        {
            // A length of 0 takes the digit count from State.Digits. 0xFFFFFFFF passes through
            // unchanged, and any other length is capped at 30, so 50 becomes 30 while 10 stays 10.
            if (nLength == 0)
            {
                nLength = (uint)State.Digits;
            }
            else if (nLength != 0xFFFFFFFF)
            {
                nLength = Math.Min(nLength, 30u);
            }
            // The number of decimals comes from the float value itself, not from a setting.
            return FormatFloat(nNumber, nLength, (uint)nNumber.Decimals, Vulcan.Runtime.State.Digits);
        }

        /// <summary>SwapWord function</summary>
        /// <param name="w"></param>
        /// <returns>
        /// A <see cref="T:System.UInt16" />
        /// </returns>
        public static ushort SwapWord(ushort w)
        {
            // Swaps the two bytes, so 0x1234 becomes 0x3412. The shift is done in int arithmetic,
            // and the ushort cast drops the bits that move above 16.
            return (ushort)((w << 8) | (w >> 8));
        }

        /// <summary>VODBOrdCreate function</summary>
        /// <param name="cBagName"></param>
        /// <param name="uOrder"></param>
        /// <param name="cExpr"></param>
        /// <param name="uCobExpr"></param>
        /// <param name="lUnique"></param>
        /// <param name="ordCondInfo"></param>
        /// <returns>
        /// A <see cref="T:System.Boolean" />
        /// </returns>
        public static bool VODBOrdCreate(string cBagName, __Usual uOrder, string cExpr, __Usual uCobExpr, bool lUnique, DBORDERCONDINFO ordCondInfo)
        {
            // Fills an order-creation structure and, under the workarea lock, applies any order
            // condition before creating the order.
            bool lRet = false;
            RDDBase oWorkArea = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBORDCREATE");
            if (oWorkArea != null)
            {
                DBORDERCREATEINFO createInfo;
                createInfo = new DBORDERCREATEINFO();
                createInfo.fUnique = lUnique;
                // The bag name and the key expression are set only when non-empty; otherwise those
                // fields stay at their defaults.
                if (!string.IsNullOrEmpty(cBagName))
                {
                    createInfo.abBagName = cBagName;
                }
                // The codeblock is unwrapped and cast to ICodeblock, so a non-NIL value of another
                // type throws InvalidCastException here.
                createInfo.itmCobExpr = (ICodeblock)__Usual.ToObject(uCobExpr);
                if (!string.IsNullOrEmpty(cExpr))
                {
                    createInfo.abExpr = cExpr;
                }
                createInfo.itmOrder = __Usual.ToObject(uOrder);
                createInfo.lpdbOrdCondInfo = ordCondInfo;
                // One lock covers both the condition step and the creation step, so no other code
                // locking the same workarea can run between them.
                lock (oWorkArea)
                {
                    // Casting to object compares references and bypasses any overloaded ==
                    // operator. Without condition info, the function goes straight to OrderCreate;
                    // with it, OrderCreate runs only if OrderCondition succeeds.
                    if ((object)ordCondInfo != null)
                    {
                        lRet = oWorkArea.OrderCondition(ordCondInfo);
                    }
                    else
                    {
                        lRet = true;
                    }
                    if (lRet)
                    {
                        lRet = oWorkArea.OrderCreate(createInfo);
                    }
                }
            }
            return lRet;
        }

        /// <summary>VODBRecordInfo function</summary>
        /// <param name="nOrdinal"></param>
        /// <param name="uRecID"></param>
        /// <param name="uValue"></param>
        /// <returns>
        /// A <see cref="T:System.Boolean" />
        /// </returns>
        /// <remarks>Note: The <b>uValue</b> parameter is declared as being passed by reference. You need 
        /// to prefix this argument with the <c>REF</c> keyword in the function call to have this code compile.
        /// <br /><br /><i>(Compiler generated signature comment:<br />VODBRECORDINFO( DWORD nOrdinal, uRecID, uValue ) )</i></remarks>
        public static bool VODBRecordInfo(uint nOrdinal, __Usual uRecID, ref __Usual uValue)
        {
            // nOrdinal(1), uRecID(2), uValue(3)

            bool lRet = false;
            RDDBase oWorkArea = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBRECORDINFO");
            object recno = null;
            object value = null;
            if (oWorkArea != null)
            {
                // A NIL record id is replaced by the workarea's current record number.
                if (IsNil(uRecID))
                {
                    oWorkArea.Recno(ref recno);
                    uRecID = new __Usual(recno);
                }
                // A NIL value reaches RecInfo as null; any other value is unwrapped to a plain
                // object.
                if (!IsNil(uValue))
                {
                    value = __Usual.ToObject(uValue);
                }
                // nOrdinal is cast to the DBRecordInfo enum without checking. Whatever RecInfo
                // leaves in value is written back to uValue, even when the call returns false.
                lRet = oWorkArea.RecInfo(__Usual.ToObject(uRecID), (DBRecordInfo)(int)nOrdinal, ref value);
                uValue = new __Usual(value);
            }
            return lRet;
        }

        /// <summary>Bin2Real4 function</summary>
        /// <param name="c"></param>
        /// <returns>
        /// A <see cref="T:System.Single" />
        /// </returns>
        public static float Bin2Real4(string c)
        {
            // Fewer than four characters give 0, and characters after the fourth are ignored.
            float res = 0f;
            if (c.Length >= 4)
            {
                byte[] bytes = new byte[4];
                // Keeps only the low byte of each character. BitConverter reads the four bytes in
                // the machine's byte order, which is little-endian on x86 and x64.
                bytes[0] = (byte)(c[0] & 0xff);
                bytes[1] = (byte)(c[1] & 0xff);
                bytes[2] = (byte)(c[2] & 0xff);
                bytes[3] = (byte)(c[3] & 0xff);
                res = BitConverter.ToSingle(bytes, 0);
            }
            return res;
        }

        /// <summary>
        /// Records an argument error on the shared State.ErrInfo without throwing. The object is
        /// first cleared, then its subsystem is set to "DBCMD", severity to severe and general code
        /// to Base_Argument, along with the caller's subcode, argument name, position and function
        /// name. Callers in this file return false after calling it.
        /// </summary>
        internal static void SetErrorInfo(string funcName, uint subcode, string argName, uint argNum, __Array args)
        {
            Vulcan.Runtime.ErrorInfo oRuntimeError;
            oRuntimeError = State.ErrInfo;
            oRuntimeError.Clear();
            oRuntimeError.SubSystem = "DBCMD";
            oRuntimeError.Severity = ErrorSeverityLevel.Severe;
            oRuntimeError.GenCode = ErrorCode.Base_Argument;
            oRuntimeError.SubCode = subcode;
            oRuntimeError.Arg = argName;
            oRuntimeError.ArgNum = argNum;
            oRuntimeError.FuncSym = funcName;
            // Copies each element of args into a plain object array, unwrapping every __Usual. An
            // empty args array gives an empty Args array.
            oRuntimeError.Args = new object[(int)ALen(args)];
            for (uint i = 1; i <= ALen(args); i++)
            {
                ((object[])oRuntimeError.Args)[(int)i - 1] = __Usual.ToObject(args.__GetElement((int)i - 1));
            }
        }

        internal static void SetErrorInfo(string funcName, uint subcode, string argName, uint argNum)
        {
            // Same as the five-argument overload with an empty argument array.
            SetErrorInfo(funcName, subcode, argName, argNum, new __Array(new __Usual[0]));
        }

        /// <summary>OrdBagName function</summary>
        /// <param name="uOrder"></param>
        /// <returns>
        /// A <see cref="T:System.Object" />
        /// </returns>
        public static __Usual OrdBagName(uint uOrder)
        {
            // Asks DBOrderInfo for the bag name of the given order, passing an empty bag name, and
            // returns its result unchanged.
            return DBOrderInfo(new __Usual[] { (__Usual)(int)Vulcan.RDD.DBOrderInfo.BAGNAME, (__Usual)"", (__Usual)uOrder });
        }

        /// <summary>Select function</summary>
        /// <param name="xValue"></param>
        /// <returns>
        /// A <see cref="T:System.UInt32" />
        /// </returns>
        [ClipperCallingConvention(new string[] { "xValue" })]
        public static uint Select(params __Usual[] a)
        {
            __Usual xValue = default(__Usual);
            if (a != null && a.Length > 0)
            {
                xValue = a[0];
            }
            uint dwArea;
            uint dwOldArea = VODBGetSelect();
            dwArea = dwOldArea;
            // If xValue is already the current area's number, that number is returned without
            // calling SelectArea.
            if (!IsNumeric(xValue) || xValue != (__Usual)dwOldArea)
            {
                // SelectArea may change the selected area, so the original selection is restored
                // whenever the number differs. Select therefore reports an area number without
                // leaving that area selected.
                dwArea = SelectArea(new __Usual[] { xValue });
                if (dwOldArea != dwArea)
                {
                    VODBSetSelect((int)dwOldArea);
                }
            }
            return dwArea;
        }

        /// <summary>DiskName function</summary>
        /// <returns>
        /// A <see cref="T:System.String" />
        /// </returns>
        public static string DiskName()
        {
            // Returns whatever CurDrive returns.
            return CurDrive();
        }

        /// <summary>VODBOrdListAdd function</summary>
        /// <param name="cOrdBag"></param>
        /// <param name="uOrder"></param>
        /// <returns>
        /// A <see cref="T:System.Boolean" />
        /// </returns>
        public static bool VODBOrdListAdd(string cOrdBag, __Usual uOrder)
        {
            bool lRet = false;
            RDDBase oWorkArea = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBORDLISTADD");
            if (oWorkArea != null)
            {
                // NetErr(false) is called before the bag name is checked, so it runs even when the
                // function then rejects an empty name.
                NetErr(false);
                if (string.IsNullOrEmpty(cOrdBag))
                {
                    SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBORDLISTADD", (uint)SubCodes.EDB_ORDLISTADD, "cOrdBag", 1u, new __Array(new __Usual[] { (__Usual)cOrdBag }));
                }
                else
                {
                    DBORDERINFO info;
                    info = new DBORDERINFO();
                    info.sBagName = cOrdBag;
                    // A NIL order sets fAllTags. Any other order is unwrapped and stored as the
                    // single order to add.
                    if (IsNil(uOrder))
                    {
                        info.fAllTags = true;
                    }
                    else
                    {
                        info.itmOrder = __Usual.ToObject(uOrder);
                    }
                    lock (oWorkArea)
                    {
                        // The bag name is passed both inside info and as the second argument,
                        // under the same workarea lock used by VODBUnlock and VODBOrdCreate.
                        lRet = oWorkArea.OrderListAdd(info, info.sBagName);
                    }
                }
            }
            return lRet;
        }

        /// <summary>MAssign function</summary>
        /// <param name="cExp"></param>
        /// <param name="xValue"></param>
        /// <returns>
        /// A <see cref="T:System.Object" />
        /// </returns>
        [Obsolete("'MAssign()' is not supported", true)]
        public static __Usual MAssign(string cExp, __Usual xValue)
        {
            // Obsolete with error=true, so compiled calls fail; the body returns NIL.
            return __Usual._NIL;
        }
    }
}
