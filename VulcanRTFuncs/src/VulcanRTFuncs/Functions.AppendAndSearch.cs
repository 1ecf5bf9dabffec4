/*
 * Database workarea commands and general runtime helpers for the Vulcan runtime, all static
 * members of the shared Functions class. DBApp is the largest: it checks that a target area is
 * open, matches the requested fields against the target structure, and opens the source file under
 * a unique alias. It then narrows the fields to those the source also has, copies records with
 * DBTrans, and restores the selected area, the ANSI setting and the error block. The VODB*
 * functions look up the current workarea through CurrentWorkareaOrFail and call into RDDBase, some
 * of them while holding a lock on that workarea object. The Clipper-convention functions unpack a
 * params __Usual array by position and report a false result through DoError. Process-wide
 * settings such as the current area, digits, decimal separator, bell and NetErr live in State, and
 * most setters return the previous value.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using Vulcan;
using Vulcan.Internal;
using Vulcan.Runtime;
namespace VulcanRTFuncs{
#pragma warning disable 660, 661
public sealed partial class Functions {
        /// <summary>
        /// DBApp copies records from cFile into the currently selected workarea, using the FOR,
        /// WHILE, NEXT, RECORD and REST scope arguments. It returns the DBTrans result, or false
        /// when the two structures have no field in common or an error is handed to the saved error
        /// block.
        /// </summary>
        [ClipperCallingConventionAttribute(new string[] {"cFile", "acFields", "cbForCondition", "cbWhileCondition", "nNext", "nRecord", "lRest", "cDriver", "acRDDs"})]
        public static bool DBApp(params __Usual[] a) {
# pragma warning disable
            // Each parameter starts as NIL, and the nested checks copy only as many values as the
            // caller passed, so DBApp("x") leaves the other eight NIL.
            __Usual cFile = __Usual._NIL, acFields = __Usual._NIL, cbForCondition = __Usual._NIL, cbWhileCondition = __Usual._NIL, nNext = __Usual._NIL, nRecord = __Usual._NIL, lRest = __Usual._NIL, cDriver = __Usual._NIL, acRDDs = __Usual._NIL;
            if (a != null && a.Length > 0) {
                cFile = a[0];
                if (a.Length > 1) {
                    acFields = a[1];
                    if (a.Length > 2) {
                        cbForCondition = a[2];
                        if (a.Length > 3) {
                            cbWhileCondition = a[3];
                            if (a.Length > 4) {
                                nNext = a[4];
                                if (a.Length > 5) {
                                    nRecord = a[5];
                                    if (a.Length > 6) {
                                        lRest = a[6];
                                        if (a.Length > 7) {
                                            cDriver = a[7];
                                            if (a.Length > 8) {
                                                acRDDs = a[8];
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
# pragma warning restore
            bool RESULT = false;
            bool lAnsi = false;
            uint uiArea = 0;
            uint uiSourceArea = 0;
            __Array aFields;
            __Array aSourceStruct;
            uint uiFieldCount;
            // SetAnsi() with no argument reads the current setting. The value is kept in lAnsi so
            // it can be restored at the end, because the source driver may switch ANSI on.
            lAnsi = SetAnsi();
            // A BreakBlock is installed as the error block and the block it replaces is kept in
            // errorBlock. Errors caught below are evaluated with that saved block, and it is put
            // back after the catch on both the normal and the failing path.
            __Usual errorBlock = __ErrorBlockNoWarning(new Codeblocks.BreakBlock());
            try {
                // The begin-sequence depth is raised here and lowered in the finally, so it stays
                // balanced even when an exception leaves the inner try.
                Vulcan.Internal.CompilerServices.EnterBeginSequence();
                try {
                    // uiArea is the target that DBTrans writes into, and it is selected again
                    // after the source area closes.
                    uiArea = VODBGetSelect();
                    // Appending needs an open target; without one the error built by BuildDbCommandError() is
                    // thrown instead of continuing.
                    if (!(Used())) {
                        // Error objects that are not exceptions are wrapped in
                        // VulcanWrappedException so they can be thrown. The catch block unwraps
                        // them again.
                        object oUsedError = __Usual.ToObject(BuildDbCommandError());
                        if (!(oUsedError is System.Exception)) {
                            oUsedError = new VulcanWrappedException(oUsedError);
                        }
                        throw (System.Exception) oUsedError;
                    }
                    // The first pass matches the caller's field list against the target structure
                    // with no source structure yet (null). An empty match raises an argument error
                    // before any file is opened.
                    aFields = __DBFLEDIT(DBStruct(), ((__Array)acFields), null);
                    if (Empty(aFields)) {
                        object oArgError = __Usual.ToObject(BuildArgError(5, 2));
                        if (!(oArgError is System.Exception)) {
                            oArgError = new VulcanWrappedException(oArgError);
                        }
                        throw (System.Exception) oArgError;
                    }
                    // The source is opened in a new area under an alias from __UniqueAlias built
                    // from the file name, using the caller's driver and RDD list. That new area
                    // becomes the selected one.
                    DBUseArea(true, cDriver, cFile, __UniqueAlias(((string)cFile)), true, true, __Usual._NIL, __Usual._NIL, acRDDs);
                    // A non-zero uiSourceArea marks that the source area was opened, and both the
                    // normal path and the catch use it to decide whether to close it. It is still
                    // 0 if the failure happens before DBUseArea returns.
                    uiSourceArea = VODBGetSelect();
                    // acFields is reused: the caller's list is replaced by every field name of the
                    // source, in field order. For a source with three fields, the loop adds the
                    // names for positions 1, 2 and 3.
                    acFields = new __Array();
                    uiFieldCount = FCount();
                    aSourceStruct = DBStruct();
                    {
                        var ui = (uint)(1);
                        for (; ui <= uiFieldCount; ui++) {
                            AAdd((__Array) (acFields), FieldName(ui));
                        }
                    }
                    // ANSI mode is switched on only when it was off before and the source driver
                    // reports DBI_ISANSI as true.
                    if ((!lAnsi) && ((bool) DBInfo((int) Vulcan.RDD.DBInfo.DBI_ISANSI))) {
                        SetAnsi(true);
                    }
                    // The second pass narrows the target-matched fields to those that also exist
                    // in the source, using the source structure in aSourceStruct.
                    aFields = __DBFLEDIT(aFields, ((__Array)acFields), aSourceStruct);
                    // When the two passes leave nothing in common, DBTrans is skipped and RESULT
                    // stays false, but the source area is still closed below.
                    if (!(Empty(aFields))) {
                        // DBTrans runs while the source area is current and sends the matching
                        // fields to uiArea, with the FOR, WHILE and scope arguments passed through
                        // unchanged.
                        RESULT = DBTrans(uiArea, aFields, cbForCondition, cbWhileCondition, nNext, nRecord, lRest);
                    }
                    if (uiSourceArea != 0) {
                        DBCloseArea();
                    }
                    // The target area is selected again, because DBCloseArea leaves the selection
                    // on the closed source area.
                    VODBSetSelect((int) (uiArea));
                }
                finally {
                    Vulcan.Internal.CompilerServices.ExitBeginSequence();
                }
            }
            catch (System.Exception exception) {
                // Objects that are not exceptions arrive wrapped in RuntimeWrappedException and
                // are unwrapped here first.
                object oThrown = ((exception is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)(exception)).WrappedException : exception);
                object oError;
                // Three cases: a VulcanWrappedException gives back the error object it carries,
                // any other .NET exception that is not an Error is converted by
                // Error._WrapRawException, and an Error is used as it is.
                if (oThrown is  VulcanWrappedException) {
                    VulcanWrappedException oWrapped = (VulcanWrappedException) oThrown;
                    oError = oWrapped.value;
                }
                else if (!(oThrown is  Error) && oThrown is  System.Exception) {
                    System.Exception oRawException = (System.Exception) oThrown;
                    oError = Error._WrapRawException(oRawException);
                }
                else {
                    oError = oThrown;
                }
                __Usual oErr = new __Usual(oError);
                // The source area has to be current before DBCloseArea, because the failure may
                // have happened while either area was selected. As on the normal path, the
                // original area is selected again afterwards.
                if (uiSourceArea != 0) {
                    VODBSetSelect((int) (uiSourceArea));
                    DBCloseArea();
                }
                // Selecting uiArea here matches the normal path, so the caller's area is current
                // again when the error block runs.
                VODBSetSelect((int) (uiArea));
                ((Error) __Usual.ToObject(oErr)).FuncSym = new __Symbol("DBAPP");
                // The error is tagged with DBAPP as its function symbol and given to the saved
                // error block. The block's return value is ignored, and RESULT keeps whatever
                // value it had when the exception occurred.
                Eval(errorBlock, oErr);
            }
            // Restoring the saved error block and the ANSI setting happens after the try on both
            // paths, so the BreakBlock and any ANSI change made for the source do not outlast the
            // call.
            __ErrorBlockNoWarning((Codeblock) errorBlock);
            SetAnsi(lAnsi);
            return RESULT;
        }
        /// <summary>
        /// Scans 1-based positions from uiStart toward uiSize, which is an inclusive far bound. The
        /// scan goes upward when uiStart &lt; uiSize and downward otherwise, looks at most at
        /// uiCount elements, and returns the first position whose element equals uiValue, or 0. For
        /// the array {5,7,9}, FindInArrayRange(a, 9, 1, 3, 3) tests positions 1, 2, 3 and returns
        /// 3. With uiStart 3 and uiSize 1 and the value 5, it tests 3, 2, 1 and returns 1.
        /// </summary>
        internal static uint FindInArrayRange(__Array acPositions, __Usual uiValue, uint uiStart, uint uiCount, uint uiSize) {
            uint uiPosition = (uint)(0);
            __Usual uiTest;
            uint uiPos;
            // When uiStart equals uiSize the downward branch is taken, and only that one position
            // is tested before uiPos drops below the bound.
            if (uiStart < uiSize) {
                {
                    uiPos = uiStart;
                    for (; ; ) {
                        if (uiPos > uiSize) {
                            break;
                        }
                        // A uiCount of 0 stops the scan before any element is read, so the result
                        // is 0.
                        if (uiCount != 0) {
                            // Positions are 1-based, so the element index is uiPos - 1; a uiStart of
                            // 0 in the downward branch would read index -1.
                            uiTest = acPositions.__GetElement((int)uiPos - 1);
                            if (uiTest == uiValue) {
                                uiPosition = uiPos;
                                break;
                            }
                            uiCount--;
                        }
                        else {
                            break;
                        }
                        uiPos += 1;
                    }
                }
            }
            else {
                {
                    uiPos = uiStart;
                    for (; ; ) {
                        if (uiPos < uiSize) {
                            break;
                        }
                        if (uiCount != 0) {
                            uiTest = acPositions.__GetElement((int)uiPos - 1);
                            if (uiTest == uiValue) {
                                uiPosition = uiPos;
                                break;
                            }
                            uiCount--;
                        }
                        else {
                            break;
                        }
                        // uiPos is unsigned, so stepping below 1 wraps to a huge value. The loop
                        // therefore relies on the uiSize bound or on uiCount reaching 0 to stop.
                        uiPos -= 1;
                    }
                }
            }
            return uiPosition;
        }
        public static string ConTime(uint nHour, uint nMinute, uint nSecond) {
# pragma warning disable
            // The unsigned hour, minute and second are cast to int and formatted by _TimeString,
            // with the flag false and both string arguments empty.
            return _TimeString((int) (nHour), (int) (nMinute), (int) (nSecond), false, (""), (""));
# pragma warning restore
        }
        /// <summary>
        /// The PadR overloads without a fill string use a space. Those taking uint or __Usual
        /// lengths cast them to int and forward to the int overload below.
        /// </summary>
        public static string PadR(object uValue, int nLength) {
            return PadR(uValue, nLength, " ");
        }
        public static string PadR(object uValue, uint nLength) {
            return PadR(uValue, (int) (nLength), " ");
        }
        public static string PadR(object uValue, __Usual nLength) {
            return PadR(uValue, (int) (nLength), " ");
        }
        /// <summary>
        /// A null or empty fill becomes a space, and only the first character of the fill is used.
        /// A __VOFloat is formatted with State.Digits and stripped of leading TrimChars; any other
        /// value uses ToString.
        /// </summary>
        public static string PadR(object uValue, int nLength, string cFillStr) {
            if (System.String.IsNullOrEmpty(cFillStr)) {
                cFillStr = " ";
            }
# pragma warning disable
            string result = "";
            if (uValue.GetType() == typeof(__VOFloat)) {
                result = FormatWithDigits(((__VOFloat) uValue), State.Digits).TrimStart(TrimChars);
            }
            else {
                result = uValue.ToString();
            }
            // A result shorter than nLength is padded on the right, and a longer one is cut to its
            // first nLength characters. PadR("abc", 5, "*-") gives "abc**", and PadR("abcdef", 4)
            // gives "abcd".
            return (((result.Length) <= nLength) ? result.PadRight(nLength, cFillStr[0]) : result.Remove(nLength));
# pragma warning restore
        }
        public static string PadR(object uValue, uint nLength, string cFillStr) {
            return PadR(uValue, (int) (nLength), cFillStr);
        }
        public static string PadR(object uValue, __Usual nLength, string cFillStr) {
            return PadR(uValue, (int) (nLength), cFillStr);
        }
        /// <summary>
        /// Obsolete with error set to true, so any call to RegisterKid fails at compile time. The
        /// same holds for DynProtect, DynInfoSize, DynInfoFree, DynSize and IsDynPtr below, whose
        /// bodies only return a constant.
        /// </summary>
        [Obsolete("'RegisterKid()' is not supported. Use System.Runtime.InteropServices.GCHandle instead.", true)]
        public static void RegisterKid(object o, int count, bool isPoly) {
        }
        [Obsolete("'DynProtect()' is not supported", true)]
        public static bool DynProtect(bool lSet) {
            return false;
        }
        /// <summary>
        /// The previous separator is returned. _ValRegex is reset to null on every call, even when
        /// sep equals the current separator.
        /// </summary>
        public static uint SetDecimalSep(uint sep) {
# pragma warning disable
            uint val;
            val = State.DecimalSep;
            State.DecimalSep = sep;
            _ValRegex = null;
# pragma warning restore
            return val;
        }
        /// <summary>
        /// The overload without an argument only reads the separator and leaves _ValRegex alone.
        /// </summary>
        public static uint SetDecimalSep() {
# pragma warning disable
            return State.DecimalSep;
# pragma warning restore
        }
        [Obsolete("'DynInfoSize()' is not supported", true)]
        public static uint DynInfoSize() {
            return 0;
        }
        public static __Usual Evaluate(string macroExpression) {
# pragma warning disable
            // The one-argument form compiles with VO-compatible syntax switched on.
            return Evaluate(macroExpression, true);
# pragma warning restore
        }
        /// <summary>
        /// State.MacroCompiler compiles macroExpression in the application module, or in this
        /// assembly's module when State.AppModule is null. A compile failure becomes an argument
        /// error carrying the compiler's message and both arguments, and a missing compiler raises
        /// a new Error.
        /// </summary>
        public static __Usual Evaluate(string macroExpression, bool voCompatibleSyntax) {
# pragma warning disable
            Module mod = State.AppModule;
            if (mod == null) {
                mod = typeof(Functions).Module;
            }
            ICodeblock code = null;
            _Codeblock result = null;
            bool isBlock = false;
            if (State.MacroCompiler != null) {
                try {
                    code = State.MacroCompiler.Compile(macroExpression, voCompatibleSyntax, mod, ref isBlock);
                    result = new _Codeblock(code, macroExpression);
                }
                catch (Exception ex) {
                    throw Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:EVALUATE", "macroExpression", 1, ex.Message, new __Array(macroExpression, voCompatibleSyntax));
                }
            }
            else {
                Error ex = new Error(32, "Could not load the macro compiler");
                throw ex;
            }
            // The compiler reports through isBlock whether the text was a codeblock literal. If it
            // was not, the compiled code runs at once and its value is returned; if it was, the
            // codeblock itself is returned unevaluated.
            if ((result != null) && (!isBlock)) {
                return new __Usual(((Codeblock)result).EvalBlock());
            }
            else {
                return ((Codeblock)result);
            }
# pragma warning restore
        }
        public static bool IsByRef(__Usual u) {
# pragma warning disable
            return u.IsByRef;
# pragma warning restore
        }
        public static string CMonth(__VODate d) {
# pragma warning disable
            // The month number of the date is turned into its name by NToCMonth.
            return NToCMonth((uint)((d).Month));
# pragma warning restore
        }
        public static __Usual DoEvents() {
# pragma warning disable
            // Pending Windows Forms messages are processed on the calling thread before NIL is
            // returned.
            Application.DoEvents();
            return __Usual._NIL;
# pragma warning restore
        }
        [Obsolete("'DynInfoFree()' is not supported", true)]
        public static uint DynInfoFree() {
            return 0;
        }
        public static bool VODBSkip(int nRecords) {
# pragma warning disable
            bool RESULT = false;
            // CurrentWorkareaOrFail gets the function name for its error. When it returns null,
            // the skip is not attempted and the result is false.
            Vulcan.RDD.RDDBase wa = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBSKIP");
            if (wa != null) {
                // The lock serializes this call with other callers that lock the same workarea
                // object, such as VODBGoTop and VODBFieldPut.
                lock (wa) {
                    RESULT = wa.Skip(nRecords);
                }
            }
            return RESULT;
# pragma warning restore
        }
        internal static int NextTabStop(int nPos, int nTabSize) {
# pragma warning disable
            // Returns the next multiple of nTabSize strictly after nPos. For a tab size of 4, nPos
            // 5 gives 5+4-1 = 8 and nPos 8 gives 8+4-0 = 12. A tab size of 0 throws
            // DivideByZeroException from the modulo.
            return nPos + nTabSize - (nPos % nTabSize);
# pragma warning restore
        }
        public static string MBLeft(string c, uint nLength) {
# pragma warning disable
            // Forwards to Left unchanged.
            return Left(c, nLength);
# pragma warning restore
        }
        public static uint VODBGetSelect() {
# pragma warning disable
            // A current area of 0 is stored as 1 on first read, so this function never returns 0
            // and has the side effect of selecting area 1.
            if (State.CurrentWorkarea == 0) {
                State.CurrentWorkarea = 1;
            }
            return State.CurrentWorkarea;
# pragma warning restore
        }
        public static string GetCurPath() {
# pragma warning disable
            return State.Path;
# pragma warning restore
        }
        public static __Usual FieldGet() {
# pragma warning disable
            // Without an argument, field position 1 is read.
            return FieldGet((uint) 1);
# pragma warning restore
        }
        public static __Usual FieldGet(uint nPos) {
            __Usual value = default(__Usual);
            // VODBFieldGet fills value by reference. When it fails, DoError is called and value is
            // still returned, holding whatever it was left with.
            if (!(VODBFieldGet(nPos, ref value))) {
                DoError("FIELDGET");
            }
            return value;
        }
        public static bool DBReindex() {
# pragma warning disable
            // Reindexing is done by rebuilding the order list of the current area.
            return OrdListRebuild();
# pragma warning restore
        }
        [Obsolete("'IsDynPtr()' is not supported", true)]
        public static unsafe bool IsDynPtr(void* ptrVar) {
            return false;
        }
        public static string Right(string c, uint nLength) {
# pragma warning disable
            // When nLength is below the length, SubStr starts at Len - nLength + 1:
            // Right("abcdef", 2) starts at 5 and gives "ef". A length of at least Len(c) returns c
            // whole.
            return ((nLength < ((uint) Len(c))) ? SubStr(new __Usual( c), new __Usual( (int) (Len(c) - nLength + 1)), new __Usual( (int) (nLength))) : c);
# pragma warning restore
        }
        /// <summary>
        /// dwPos is 1-based. DBApp uses this function to list every source field name.
        /// </summary>
        public static string FieldName(uint dwPos) {
#pragma warning disable 219
            __Usual cbName = default(__Usual);
            // DBS_NAME asks for the name. A missing field yields "" rather than an
            // error.
            if (!(VODBFieldInfo((uint) Vulcan.RDD.DBFieldInfo.DBS_NAME, dwPos, ref cbName))) {
                cbName = "";
            }
            return (string) cbName;
#pragma warning restore 219
        }
        [ClipperCallingConventionAttribute(new string[] {"nOldPointer", "cSourceFile"})]
        public static __Usual BLOBDirectImport(params __Usual[] a) {
# pragma warning disable
            __Usual nOldPointer = __Usual._NIL, cSourceFile = __Usual._NIL;
            if (a != null && a.Length > 0) {
                nOldPointer = a[0];
                if (a.Length > 1) {
                    cSourceFile = a[1];
                }
            }
            // DBI_BLOB_DIRECT_IMPORT takes both arguments packed into one object array.
            return DBInfo((int) Vulcan.RDD.DBInfo.DBI_BLOB_DIRECT_IMPORT, new __Usual((object) new object[] {__Usual.ToObject(nOldPointer), __Usual.ToObject(cSourceFile)}));
# pragma warning restore
        }
        public static __Array IVarList(object o) {
# pragma warning disable
            // Member names are taken from the runtime type of o, not from a declared type.
            return GetMemberNames(o.GetType());
# pragma warning restore
        }
        /// <summary>
        /// Upper-cases the first non-whitespace character of each run and lower-cases the rest:
        /// "hELLO wORLD" gives "Hello World". Only whitespace starts a new word, so "o'neil" gives
        /// "O'neil". A null argument raises an argument error.
        /// </summary>
        public static string Proper(string cText) {
            if (cText == null) {
                throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:PROPER", "cText", 1);
            }
# pragma warning disable 219
            string RESULT;
            StringBuilder sb;
            bool lFirst = true;
            uint ui;
            // sLen is the last index, so an empty string gives -1. It is compared with the
            // unsigned ui, and in that case the loop body never runs.
            int sLen = cText.Length - (1);
            {
                sb = new StringBuilder(cText);
                {
                    ui = 0;
                    for (; ; ) {
                        // ui is uint and sLen is int, so both are widened to long for the
                        // comparison, which is why an sLen of -1 still ends the loop.
                        if (ui > sLen) {
                            break;
                        }
                        char c = sb[(int) ui];
                        if (char.IsWhiteSpace(c)) {
                            lFirst = true;
                        }
                        else if (lFirst) {
                            sb[(int) ui] = char.ToUpper(c);
                            lFirst = false;
                        }
                        else {
                            sb[(int) ui] = char.ToLower(c);
                        }
                        ui += 1;
                    }
                }
                RESULT = sb.ToString();
            }
#pragma warning restore 219
            return RESULT;
        }
        public static bool SetBeep(bool n) {
# pragma warning disable
            // The bell flag is replaced and the previous value returned; the overload without an
            // argument only reads it.
            bool oldVal = State.Bell;
            State.Bell = n;
            return oldVal;
# pragma warning restore
        }
        public static bool SetBeep() {
# pragma warning disable
            return State.Bell;
# pragma warning restore
        }
        public static string VODBRDDSetDefault(string cNewSetting) {
# pragma warning disable
            __Usual oldVal = default(__Usual);
            // The current value is read through VODBRDDInfo with ordinal 102 before any change,
            // and that same ordinal is written only when cNewSetting is neither null nor empty.
            // The old value is returned in both cases.
            VODBRDDInfo((int) (102), ref oldVal);
            if (!(System.String.IsNullOrEmpty(cNewSetting))) {
# pragma warning disable
                __Usual uNewSetting = cNewSetting;
# pragma warning restore
                VODBRDDInfo((int) (102), ref uNewSetting);
            }
            return (string) oldVal;
# pragma warning restore
        }
        public static __Usual BLOBRootUnlock() {
# pragma warning disable
            // The unlock is requested through DBInfo, so a failure goes through DoError("DBINFO").
            return DBInfo((int) Vulcan.RDD.DBInfo.DBI_BLOB_ROOT_UNLOCK);
# pragma warning restore
        }
        public static bool VODBSelect(uint nNew, ref uint nOld) {
# pragma warning disable
            bool RESULT = true;
            // nOld always receives the area that was current on entry, even when nothing changes.
            nOld = State.CurrentWorkarea;
            if (nNew != nOld) {
                // Area 0 means the first empty area from FindEmptyArea.
                if (nNew == 0) {
                    nNew = Vulcan.RDD.RDDBase.FindEmptyArea(true);
                }
                // An area number above MaxWorkareas only records error info through SetErrorInfo
                // and leaves the current area unchanged. RESULT is true on every path.
                if (nNew > Vulcan.RDD.RDDBase.MaxWorkareas) {
                    SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBSELECT", (uint) SubCodes.EDB_SELECT, "nNew", 1, new __Array(nNew));
                }
                else {
                    State.CurrentWorkarea = nNew;
                }
            }
            return RESULT;
# pragma warning restore
        }
        [ClipperCallingConventionAttribute(new string[] {"nOrdinal", "xNewVal"})]
        public static __Usual DBInfo(params __Usual[] a) {
# pragma warning disable
            __Usual nOrdinal = __Usual._NIL, xNewVal = __Usual._NIL;
            if (a != null && a.Length > 0) {
                nOrdinal = a[0];
                if (a.Length > 1) {
                    xNewVal = a[1];
                }
            }
            // xNewVal goes in as the new value (NIL when not given) and comes back by reference
            // from VODBInfo, which is why it is the return value. On failure DoError is called and
            // xNewVal is returned as it then stands.
            if (!(VODBInfo((uint) nOrdinal, ref xNewVal))) {
                DoError("DBINFO");
            }
            return xNewVal;
# pragma warning restore
        }
        /// <summary>
        /// Binary search over 1-based positions of an array sorted for the comparison used. A
        /// codeblock seekVal is evaluated with each element and its numeric result used as the
        /// sign: a negative result searches lower. Otherwise lExact picks == or __InexactEquals for
        /// equality, and &lt; orders the values. The result is the lowest matching position or 0,
        /// and an empty array gives 0 at once.
        /// </summary>
        internal static uint BinarySearchArray(__Array acArr, __Usual seekVal, bool lExact) {
            uint lo = 1;
            uint hi = (uint) (acArr.Count);
            uint mid;
            uint posFound = (uint)(0);
            uint lastTest = (uint)(0);
            bool fCode = IsCodeBlock(seekVal);
            __Usual uSeek;
            int iResult = (int)(0);
            while (true) {
                if (lo > hi) {
                    break;
                }
                // lo and hi move to mid rather than past it, so the range can stop shrinking.
                // lastTest catches a repeated mid: with a width of 1 the search steps to hi,
                // otherwise it stops. In {1,3,5,7}, seeking 7 tests 2 and 3, then repeats 3 with
                // hi - lo = 1, moves to 4, matches and returns 4. Seeking 4 tests 2, 3, 2, 3 and
                // then stops with 0.
                mid = (lo + ((hi - lo) / 2));
                if (lastTest == mid) {
                    if (hi - lo == 1) {
                        mid = (uint)(mid + 1);
                        lo = (uint)(lo + 1);
                    }
                    else {
                        break;
                    }
                }
                lastTest = mid;
                if (fCode) {
                    uSeek = Eval(seekVal, acArr.__GetElement((int) ((int)mid - 1)));
                    if (!(uSeek.IsNumeric)) {
                        // A non-numeric block result writes "error" through QOut and leaves
                        // iResult at its previous value.
                        QOut("error");
                    }
                    else {
                        iResult = (int) (uSeek);
                    }
                }
                else if (lExact) {
                    iResult = (seekVal == acArr.__GetElement((int) ((int)mid - 1)) ? 0 : (seekVal < acArr.__GetElement((int) ((int)mid - 1))) ? -1 : 1);
                }
                else {
                    iResult = (__Usual.__InexactEquals(seekVal, acArr.__GetElement((int) ((int)mid - 1))) ? 0 : (seekVal < acArr.__GetElement((int) ((int)mid - 1))) ? -1 : 1);
                }
                if (iResult < 0) {
                    hi = mid;
                }
                else if (iResult > 0) {
                    lo = mid;
                }
                else {
                    // After a match the search walks backward while elements still match, but
                    // never below lo, so duplicates return the lowest matching position. In
                    // {2,2,2}, position 2 matches first, position 1 matches next, and 1 is
                    // returned.
                    posFound = mid;
                    mid = (uint)(mid - 1);
                    while (true) {
                        if (lo > mid) {
                            break;
                        }
                        if (fCode) {
                            uSeek = Eval(seekVal, acArr.__GetElement((int) ((int)mid - 1)));
                            if (!(uSeek.IsNumeric)) {
                                QOut("error");
                            }
                            else {
                                iResult = (int) (uSeek);
                            }
                        }
                        else if (lExact) {
                            iResult = (seekVal == acArr.__GetElement((int) ((int)mid - 1)) ? 0 : (seekVal < acArr.__GetElement((int) ((int)mid - 1))) ? -1 : 1);
                        }
                        else {
                            iResult = (__Usual.__InexactEquals(seekVal, acArr.__GetElement((int) ((int)mid - 1))) ? 0 : (seekVal < acArr.__GetElement((int) ((int)mid - 1))) ? -1 : 1);
                        }
                        if (!(iResult == 0)) {
                            break;
                        }
                        posFound = (uint)(mid);
                        mid = (uint)(mid - 1);
                    }
                    // Setting lo past hi ends the outer loop once the backward walk is done.
                    lo = (uint)(hi + 1);
                }
            }
            return posFound;
        }
        public static PszString AsPsz(__Usual uValue) {
# pragma warning disable
            // The value's ToString text is converted by String2Psz.
            return String2Psz(uValue.ToString());
# pragma warning restore
        }
        public static bool IsInstanceOfUsual(__Usual o, string cName) {
# pragma warning disable
            // The usual is unwrapped to its object before the class-name test.
            return IsInstanceOf(__Usual.ToObject(o), cName);
# pragma warning restore
        }
        [ClipperCallingConventionAttribute(new string[] {"cName", "cOrder", "cExpr", "cobExpr", "lUnique"})]
        public static bool OrdCreate(params __Usual[] a) {
# pragma warning disable
            bool RESULT = false;
            __Usual cName = __Usual._NIL, cOrder = __Usual._NIL, cExpr = __Usual._NIL, cobExpr = __Usual._NIL, lUnique = __Usual._NIL;
            if (a != null && a.Length > 0) {
                cName = a[0];
                if (a.Length > 1) {
                    cOrder = a[1];
                    if (a.Length > 2) {
                        cExpr = a[2];
                        if (a.Length > 3) {
                            cobExpr = a[3];
                            if (a.Length > 4) {
                                lUnique = a[4];
                            }
                        }
                    }
                }
            }
            // A NIL lUnique takes the current SetUnique() setting.
            if (IsNil(lUnique)) {
                lUnique = SetUnique();
            }
            Vulcan.Runtime.ErrorInfo ei;
            // A name of NIL is allowed only when an order tag is given, in which case it becomes
            // "". When both are NIL, subcode EDB_CREATEINDEX is raised.
            if (IsNil(cName)) {
                // After DoError returns, execution continues with the NIL name.
                if (IsNil(cOrder)) {
                    ei = _VODBErrInfoPtr();
                    ei.GenCode = 1;
                    ei.SubCode = (uint) SubCodes.EDB_CREATEINDEX;
                    ei.Severity = 2;
                    ei.Arg = cName.ToString();
                    ei.CanDefault = true;
                    DoError("OrdCreate");
                }
                else {
                    cName = "";
                }
            }
            // With no expression text, cExpr becomes "" and a codeblock must be given. Without
            // one, DoError is raised with EDB_EXPRESSION and execution continues after it returns.
            if (IsNil(cExpr)) {
                cExpr = "";
                if (IsNil(cobExpr)) {
                    ei = _VODBErrInfoPtr();
                    ei.GenCode = 1;
                    ei.SubCode = (uint) SubCodes.EDB_EXPRESSION;
                    ei.Severity = 2;
                    ei.CanDefault = true;
                    DoError("OrdCreate");
                }
            }
            else if (IsNil(cobExpr)) {
                // The block is built by wrapping the text as a codeblock literal. A cExpr of
                // LASTNAME becomes "{||LASTNAME}", and Evaluate returns that block unevaluated
                // because the text is a block literal.
                cobExpr = Evaluate((string) ((__Usual) "{||" + cExpr + (__Usual) "}"));
            }
            RESULT = VODBOrdCreate((string) cName, cOrder, (string) cExpr, cobExpr, (bool) lUnique, null);
            if (!(RESULT)) {
                // On failure the value returned by DoError, converted to bool, becomes the result.
                RESULT = (bool) (DoError("ORDCREATE"));
            }
            return RESULT;
# pragma warning restore
        }
        public static __Usual Max(__Usual u1, __Usual u2) {
# pragma warning disable
            bool lError = false;
            __Usual ret = default(__Usual);
            // Numbers compare as double when either is a float, else as long when either is Int64,
            // else as int. So Max(2, 3.5) stores the double 3.5. Dates and strings must be paired
            // with their own type, and any other mix raises an argument error.
            if (u1.IsNumeric) {
                if (u2.IsNumeric) {
                    if ((u1.IsFloat) || (u2.IsFloat)) {
                        ret = Math.Max((double) ((__VOFloat) u1), (double) ((__VOFloat) u2));
                    }
                    else {
                        if ((u1.IsInt64) || (u2.IsInt64)) {
                            ret = Math.Max((long) (u1), (long) (u2));
                        }
                        else {
                            ret = Math.Max((int)(u1), (int) (u2));
                        }
                    }
                }
                else {
                    lError = true;
                }
            }
            else if (u1.IsDate) {
                if (u2.IsDate) {
                    // The comparisons are strict, so for equal dates or equal strings u2 is
                    // returned.
                    ret = ((__VODate) u1 > (__VODate) u2) ? u1 : u2;
                }
                else {
                    lError = true;
                }
            }
            else if (u1.IsString) {
                if (u2.IsString) {
                    ret = (__StringCompare((string) u1, (string) u2) > 0) ? u1 : u2;
                }
                else {
                    lError = true;
                }
            }
            else {
                lError = true;
            }
            if (lError) {
                throw Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:MAX", "u2", 1, SR.GetString("InvalidArgType"), new __Array(u1, u2));
            }
            return ret;
# pragma warning restore
        }
        public static bool SetImplicitString2SymbolUppercase(bool lUppercase) {
# pragma warning disable
            bool oldVal;
            // The uppercase flag for implicit string-to-symbol conversion is swapped and the
            // previous value returned.
            oldVal = ImplicitSymbolUppercase;
            ImplicitSymbolUppercase = lUppercase;
            return oldVal;
# pragma warning restore
        }
        public static bool VODBClearFilter() {
# pragma warning disable
            bool RESULT = true;
            Vulcan.RDD.RDDBase wa = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBCLEARFILTER");
            // When no workarea is returned the result stays true, unlike VODBGoTop and VODBSkip,
            // which return false in that case.
            if (wa != null) {
                RESULT = wa.ClearFilter();
            }
            return RESULT;
# pragma warning restore
        }
        public static bool VODBGoTop() {
# pragma warning disable
            bool RESULT = false;
            Vulcan.RDD.RDDBase wa = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBGOTOP");
            if (wa != null) {
                lock (wa) {
                    RESULT = wa.GoTop();
                }
            }
            return RESULT;
# pragma warning restore
        }
        public static ulong SwapQWord(ulong qw) {
# pragma warning disable
            // Swaps the two 32-bit halves: 0x0000000100000002 becomes 0x0000000200000001.
            return (qw << 32) | (qw >> 32);
# pragma warning restore
        }
        public static bool Between(__Usual Value, __Usual Min, __Usual Max) {
# pragma warning disable
            // Both ends are inclusive, so Between(5, 1, 5) is true. Mixed types follow the __Usual
            // comparison operators.
            return (Value >= Min) && (Value <= Max);
# pragma warning restore
        }
        public static uint MBAtLine(string cSearch, string cTarget) {
# pragma warning disable
            // Forwards to AtLine unchanged.
            return AtLine(cSearch, cTarget);
# pragma warning restore
        }
        internal static string __SubStr(string c, int nStart, int nLength) {
# pragma warning disable
            string result = "";
            // nStart is 1-based. A 0 is treated as 1, and a negative value counts from the end: on
            // "abcdef", -2 becomes 6 - 2 + 1 = 5.
            if (nStart == 0) {
                nStart = 1;
            }
            if (nStart < 0) {
                nStart = c.Length + nStart + 1;
            }
            // A negative length means the rest of the string, because it is set to the full length
            // and clipped below. __SubStr("abcdef", -2, -1) gives "ef", while a start that is
            // still at or below 0 or beyond the end gives "".
            if (nLength < 0) {
                nLength = c.Length;
            }
            if ((nStart <= (c.Length)) && (nStart > 0)) {
                nLength = Math.Min(c.Length - nStart + 1, nLength);
                result = c.Substring(nStart - 1, nLength);
            }
            return result;
# pragma warning restore
        }
        [ClipperCallingConventionAttribute(new string[] {"nRecords"})]
        public static bool DBSkip(params __Usual[] a) {
# pragma warning disable
            bool RESULT;
            __Usual nRecords = __Usual._NIL;
            if (a != null && a.Length > 0) {
                nRecords = a[0];
            }
            // A missing or NIL count skips one record forward.
            if (IsNil(nRecords)) {
                nRecords = 1;
            }
            RESULT = VODBSkip((int) (nRecords));
            if (!(RESULT)) {
                // When VODBSkip fails, DoError's value, converted to bool, becomes the result.
                RESULT = (bool) (DoError("DBSKIP"));
            }
            return RESULT;
# pragma warning restore
        }
        /// <summary>
        /// The PadC overloads mirror PadR: the fill defaults to a space, and uint or __Usual
        /// lengths are cast to int.
        /// </summary>
        public static string PadC(object uValue, int nLength) {
            return PadC(uValue, nLength, " ");
        }
        public static string PadC(object uValue, uint nLength) {
            return PadC(uValue, (int) (nLength), " ");
        }
        public static string PadC(object uValue, __Usual nLength) {
            return PadC(uValue, (int) (nLength), " ");
        }
        public static string PadC(object uValue, int nLength, string cFillStr) {
            if (System.String.IsNullOrEmpty(cFillStr)) {
                cFillStr = " ";
            }
# pragma warning disable
            string result = "";
            if (uValue.GetType() == typeof(__VOFloat)) {
                result = FormatWithDigits(((__VOFloat) uValue), State.Digits).TrimStart(TrimChars);
            }
            else {
                result = uValue.ToString();
            }
#pragma warning disable 219
            int valLen;
            valLen = result.Length;
            // Longer text is cut to its first nLength characters. Shorter text gets half the
            // padding on the left, rounded down, and the rest on the right: "ab" centred in 5
            // gives " ab  ".
            if (valLen > nLength) {
                result = result.Remove(nLength);
            }
            else {
                result = result.PadLeft(valLen + (nLength - valLen) / 2, cFillStr[0]).PadRight(nLength, cFillStr[0]);
            }
#pragma warning restore 219
            return result;
# pragma warning restore
        }
        public static string PadC(object uValue, uint nLength, string cFillStr) {
            return PadC(uValue, (int) (nLength), cFillStr);
        }
        public static string PadC(object uValue, __Usual nLength, string cFillStr) {
            return PadC(uValue, (int) (nLength), cFillStr);
        }
        [Obsolete("'DynSize()' is not supported", true)]
        public static uint DynSize() {
            return 0;
        }
        public static bool Deleted() {
# pragma warning disable
            // Reports the deleted flag of the current record through VODBDeleted.
            return VODBDeleted();
# pragma warning restore
        }
        public static float AbsReal4(float n) {
# pragma warning disable
            return System.Math.Abs(n);
# pragma warning restore
        }
        [ClipperCallingConventionAttribute(new string[] {"nFieldPos", "cFileName"})]
        public static __Usual BLOBImport(params __Usual[] a) {
# pragma warning disable
            __Usual nFieldPos = __Usual._NIL, cFileName = __Usual._NIL;
            if (a != null && a.Length > 0) {
                nFieldPos = a[0];
                if (a.Length > 1) {
                    cFileName = a[1];
                }
            }
            // nFieldPos is 1-based, and VODBFilePut converts it. A failure calls DoError, and the
            // false result is still returned.
            bool ret = VODBFilePut((uint) nFieldPos, (string) cFileName);
            if (!(ret)) {
                DoError("BLOBIMPORT");
            }
            return ret;
# pragma warning restore
        }
        public static uint LoDWord(ulong ldwValue) {
# pragma warning disable
            // Keeps the low 32 bits: 0x0000000200000001 gives 1.
            return ((uint) (ldwValue & 0xFFFFFFFF));
# pragma warning restore
        }
        public static bool NetErr() {
# pragma warning disable
            return State.NetErr;
# pragma warning restore
        }
        public static bool NetErr(bool l) {
# pragma warning disable
            // The network error flag is replaced and the previous value returned; the overload
            // without an argument only reads it.
            bool oldVal = State.NetErr;
            State.NetErr = l;
            return oldVal;
# pragma warning restore
        }
        public static bool VODBFilePut(uint nFieldPos, string cFile) {
# pragma warning disable
            bool RESULT = false;
            Vulcan.RDD.RDDBase wa = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBFILEPUT");
            if (wa != null) {
                // The 1-based field position is converted to the 0-based index PutValueFile
                // expects.
                RESULT = wa.PutValueFile((nFieldPos - 1), cFile);
            }
            return RESULT;
# pragma warning restore
        }
        public static uint MBAt(string cSearch, string cTarget) {
# pragma warning disable
            return At(cSearch, cTarget);
# pragma warning restore
        }
        public static __VODate CToDAnsi(string cDate) {
# pragma warning disable
            // The text is parsed with the fixed "YYYY.MM.DD" picture passed to CToD.
            return CToD(cDate, "YYYY.MM.DD");
# pragma warning restore
        }
        internal static uint AliasToWorkarea(string cAlias) {
# pragma warning disable
            uint nAlias;
            // Any value above MaxWorkareas maps to 0, meaning no area. A negative int from
            // FindAlias would wrap to a large uint and so also become 0.
            nAlias = (uint)Vulcan.RDD.RDDBase.FindAlias(cAlias);
            if (nAlias > Vulcan.RDD.RDDBase.MaxWorkareas) {
                nAlias = 0;
            }
            return nAlias;
# pragma warning restore
        }
        public static uint Occurs2(string cSearch, string cTarget) {
# pragma warning disable
            // Forwards to Occurs3 with an offset of 0.
            return Occurs3(cSearch, cTarget, 0);
# pragma warning restore
        }
        public static bool VODBFieldPut(uint nFieldPos, __Usual uValue) {
# pragma warning disable
            bool RESULT = false;
            Vulcan.RDD.RDDBase wa = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBFIELDPUT");
            if (wa != null) {
                // The value is unwrapped to a plain object before the lock, and the 1-based
                // position is converted to 0-based for PutValue.
                object val = __Usual.ToObject(uValue);
                lock (wa) {
                    RESULT = wa.PutValue((nFieldPos - 1), val);
                }
                // Only a failure with subcode EDB_PUTVALUE is raised as an error; any other failure is
                // returned silently as false.
                if (!(RESULT)) {
                    if (State.ErrInfo.SubCode == (uint) SubCodes.EDB_PUTVALUE) {
                        DoError("VODBFIELDPUT");
                    }
                }
            }
            return RESULT;
# pragma warning restore
        }
        internal static string ExtractMemberName(string cName) {
# pragma warning disable
            // Takes the text after the first ">", then upper-cases and trims it: "oObj->name "
            // gives "NAME".
            return Trim(Upper(SubStr(new __Usual(cName), new __Usual(At(">", cName) + (1)))));
# pragma warning restore
        }
        public static string FName() {
# pragma warning disable
            // The file name is taken from FileSearch.FName.
            return FileSearch.FName();
# pragma warning restore
        }
        public static int SetDigit(int n) {
# pragma warning disable
            int oldVal = State.Digits;
            // Digits are capped at 30, so SetDigit(40) stores 30 but still returns the previous
            // value. PadR and PadC use this setting when formatting floats.
            State.Digits = Math.Min(n, 30);
            return oldVal;
# pragma warning restore
        }
        public static int SetDigit() {
# pragma warning disable
            return State.Digits;
# pragma warning restore
        }
        public static bool VODBFound() {
# pragma warning disable
            bool RESULT = false;
            Vulcan.RDD.RDDBase wa = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBFOUND");
            if (wa != null) {
                // Found reports through its reference argument, so RESULT stays false when there
                // is no workarea.
                wa.Found(ref RESULT);
            }
            return RESULT;
# pragma warning restore
        }
        public static __Array AClone(__Array a) {
# pragma warning disable
            // Copies the array through CloneArray with the flag set to false.
            return CloneArray(a, false);
# pragma warning restore
        }
    }
#pragma warning restore 660, 661
}
