/*
 * Runtime functions for the Functions class that work against the current work area, parse
 * formatted text, and wrap a few platform calls. The delimited-file functions follow a fixed
 * order. They save the selected area, the error block and the ANSI setting. They then create a
 * "DELIM" table with DBCreate and move records with DBTrans, which in turn calls VODBTrans, in the
 * direction each function needs. On the normal path and in the catch they reinstall the saved
 * error block and ANSI setting. VODBSort, VODBLocate and VODBFilter all start from
 * CurrentWorkareaOrFail and do nothing when it yields null. ParseByPicture turns display text back
 * into a number by lining the text up against a picture.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;
using Vulcan.RDD;
using Vulcan.Runtime;

namespace VulcanRTFuncs
{
    /// <summary>The Functions class.</summary>
    public sealed partial class Functions
    {
        /// <summary>
        /// Writes the records of the selected work area to a delimited text file and returns the
        /// DBTrans result, or false if an error is raised before it. The positional arguments are
        /// read from a; any that are missing become NIL, so a call with only a file name is valid.
        /// </summary>
        [ClipperCallingConvention(new string[] { "cFile", "cDelim", "acFields", "cbForCondition", "cbWhileCondition", "nNext", "nRecord", "lRest" })]
        public static bool DBCopyDelim(params __Usual[] a)
        {
            __Usual cFile = a != null && a.Length > 0 ? a[0] : __Usual._NIL;
            __Usual cDelim = a != null && a.Length > 1 ? a[1] : __Usual._NIL;
            __Usual acFields = a != null && a.Length > 2 ? a[2] : __Usual._NIL;
            __Usual cbForCondition = a != null && a.Length > 3 ? a[3] : __Usual._NIL;
            __Usual cbWhileCondition = a != null && a.Length > 4 ? a[4] : __Usual._NIL;
            __Usual nNext = a != null && a.Length > 5 ? a[5] : __Usual._NIL;
            __Usual nRecord = a != null && a.Length > 6 ? a[6] : __Usual._NIL;
            __Usual lRest = a != null && a.Length > 7 ? a[7] : __Usual._NIL;
            UInt32 nCurr;
            UInt32 nDest = 0;
            UInt32 nDot;
            __Array aStruct;
            bool bResult = false;
            __Usual cbOldErr;
            __Usual e;
            // The ANSI setting in force on entry is kept so it can be put back after both the
            // normal and the error path.
            bool lAnsi = SetAnsi();
            nCurr = VODBGetSelect();
            // The previous error block is kept in cbOldErr. It receives the error from the catch and
            // is reinstalled afterwards on both paths.
            cbOldErr = (__Usual)__ErrorBlockNoWarning((Codeblock)new Codeblocks.BreakBlock());
            try
            {
                // EnterBeginSequence and ExitBeginSequence bracket the protected block, and the
                // finally keeps them paired even when a throw leaves early.
                Vulcan.Internal.CompilerServices.EnterBeginSequence();
                try
                {
                    // Without an open table there is no structure to copy, so a database command
                    // error built from the current error info is raised first.
                    if (!Used())
                    {
                        object oThrow = __Usual.ToObject(BuildDbCommandError());
                        // Error objects that are not .NET exceptions are wrapped in
                        // VulcanWrappedException so they can be thrown. The catch below unwraps
                        // them again.
                        throw oThrow as Exception ?? new VulcanWrappedException(oThrow);
                    }
                    // The field list for the new file comes from the selected table's structure
                    // and acFields. An empty result is treated as a bad acFields argument.
                    aStruct = __DBFLEDIT(DBStruct(), (__Array)acFields, null);
                    if (Empty((__Usual)aStruct))
                    {
                        object oThrow = __Usual.ToObject(BuildArgError(5u, 3u));
                        throw oThrow as Exception ?? new VulcanWrappedException(oThrow);
                    }
                    if (Empty(cFile))
                    {
                        object oThrow = __Usual.ToObject(BuildArgError(7u, 1u));
                        throw oThrow as Exception ?? new VulcanWrappedException(oThrow);
                    }
                    // A dot anywhere in the name counts as an extension. "CUSTOMERS" becomes
                    // "CUSTOMERS.TXT", while "out.csv" is left as it is.
                    nDot = At(".", (string)cFile);
                    if (Empty((__Usual)nDot))
                    {
                        cFile += (__Usual)".TXT";
                    }
                    // The ANSI flag is read here because the source table is still selected. After
                    // DBCreate the selection has moved.
                    bool lTableAnsi = (bool)DBInfo(new __Usual[] { (__Usual)(int)Vulcan.RDD.DBInfo.DBI_ISANSI });
                    // The delimited file is created through the "DELIM" driver under an alias made
                    // unique from the file name, and cDelim is passed on to it.
                    DBCreate(new __Usual[] { cFile, (__Usual)aStruct, (__Usual)"DELIM", (__Usual)true, (__Usual)__UniqueAlias((string)cFile), cDelim });
                    if (!lAnsi && lTableAnsi)
                    {
                        SetAnsi(true);
                    }
                    // After this call the source is selected again, and nDest holds the area that
                    // the following lines treat as the delimited file. It stays 0 until this
                    // point, which is how the catch knows whether there is an area to close.
                    VODBSelect(nCurr, ref nDest);
                    // Records flow from the selected source area into nDest, using the FOR, WHILE,
                    // NEXT, RECORD and REST scope given by the caller.
                    bResult = DBTrans(new __Usual[] { (__Usual)nDest, (__Usual)aStruct, cbForCondition, cbWhileCondition, nNext, nRecord, lRest });
                    VODBSetSelect((Int32)nDest);
                    DBCloseArea();
                    VODBSetSelect((Int32)nCurr);
                }
                finally
                {
                    Vulcan.Internal.CompilerServices.ExitBeginSequence();
                }
            }
            catch (Exception __wrapperExVar)
            {
                // Errors can arrive wrapped in three ways: as non-Exception throwables inside a
                // RuntimeWrappedException, as VulcanWrappedException values, or as plain .NET
                // exceptions. Each is reduced to an error object, and raw exceptions are converted
                // with _WrapRawException so that FuncSym can be set on them.
                object oException = __wrapperExVar is RuntimeWrappedException ? ((RuntimeWrappedException)__wrapperExVar).WrappedException : __wrapperExVar;
                if (oException is VulcanWrappedException)
                    oException = ((VulcanWrappedException)oException).value;
                else if (!(oException is Vulcan.Error) && oException is Exception)
                    oException = Vulcan.Error._WrapRawException((Exception)oException);
                e = new __Usual(oException);
                ((Vulcan.Error)__Usual.ToObject(e)).FuncSym = new __Symbol("DBCOPYDELIM");
                // As on the normal path, the delimited file is closed and the source selected again.
                if (nDest != 0)
                {
                    VODBSetSelect((Int32)nDest);
                    DBCloseArea();
                }
                VODBSetSelect((Int32)nCurr);
                // The saved error block receives the tagged error. The method then continues and
                // returns bResult instead of rethrowing.
                Eval(cbOldErr, new __Usual[] { e });
            }
            // Both paths reach this point, so the caller's error block and ANSI setting are back
            // in place before returning.
            __ErrorBlockNoWarning((Codeblock)cbOldErr);
            SetAnsi(lAnsi);
            return bResult;
        }

        /// <summary>
        /// Sets a process-level environment variable and reports whether reading it back gives
        /// exactly the value that was written.
        /// </summary>
        public static bool SetEnv(string cVar, string cValue, bool lAppend)
        {
            string cRetVal = "";
            if (lAppend)
            {
                // When appending, a non-empty old value is joined with a semicolon. For example,
                // "C:\a" plus "C:\b" gives "C:\a;C:\b", and an unset variable just gives "C:\b".
                cRetVal = GetEnv(cVar);
                if (!string.IsNullOrEmpty(cRetVal))
                {
                    cRetVal += ";";
                }
            }
            else
            {
                cRetVal = "";
            }
            cRetVal += cValue;
            // SetEnvironmentVariable removes the variable when the value is empty. In that case
            // the result depends on what GetEnv returns for a missing variable.
            Environment.SetEnvironmentVariable(cVar, cRetVal);
            return (GetEnv(cVar) == cRetVal);
        }

        /// <summary>
        /// Collects the instance member names of a type as symbols, fields first and then
        /// properties, with no duplicates. A null type gives an empty array.
        /// </summary>
        internal static __Array GetMemberNames(System.Type t)
        {
            __Array aNames = new __Array(new __Usual[0]);
            if (t != null)
            {
                FieldInfo[] fields = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                foreach (FieldInfo fld in fields)
                {
                    // Public fields are always taken, and protected fields only when they carry
                    // IsVOInstanceAttribute. Other non-public fields are skipped even though the
                    // lookup includes them.
                    if (fld.IsPublic || (fld.IsFamily && fld.IsDefined(typeof(IsVOInstanceAttribute), false)))
                    {
                        // AScan returning 0 means the symbol is not in the array yet. This keeps a
                        // name that appears as both a field and a property to a single entry.
                        if (AScan(new __Usual[] { (__Usual)aNames, (__Usual)(__Symbol)fld.Name }) == 0)
                        {
                            AAdd(aNames, (__Usual)(__Symbol)fld.Name);
                        }
                    }
                }
                // Only public instance properties are listed. They are added after the fields, in
                // the order reflection returns them.
                PropertyInfo[] properties = t.GetProperties(BindingFlags.Instance | BindingFlags.Public);
                foreach (PropertyInfo prop in properties)
                {
                    if (AScan(new __Usual[] { (__Usual)aNames, (__Usual)(__Symbol)prop.Name }) == 0)
                    {
                        AAdd(aNames, (__Usual)(__Symbol)prop.Name);
                    }
                }
            }
            return aNames;
        }

        /// <summary>
        /// Reads a delimited text file into the selected work area. A temporary "DELIM" area is
        /// opened on the file, its records are transferred into the original area, and then it is
        /// closed. Missing positional arguments become NIL.
        /// </summary>
        [ClipperCallingConvention(new string[] { "cFile", "cDelim", "acFields", "cbForCondition", "cbWhileCondition", "nNext", "nRecord", "lRest" })]
        public static bool DBAppDelim(params __Usual[] a)
        {
            __Usual cFile = a != null && a.Length > 0 ? a[0] : __Usual._NIL;
            __Usual cDelim = a != null && a.Length > 1 ? a[1] : __Usual._NIL;
            __Usual acFields = a != null && a.Length > 2 ? a[2] : __Usual._NIL;
            __Usual cbForCondition = a != null && a.Length > 3 ? a[3] : __Usual._NIL;
            __Usual cbWhileCondition = a != null && a.Length > 4 ? a[4] : __Usual._NIL;
            __Usual nNext = a != null && a.Length > 5 ? a[5] : __Usual._NIL;
            __Usual nRecord = a != null && a.Length > 6 ? a[6] : __Usual._NIL;
            __Usual lRest = a != null && a.Length > 7 ? a[7] : __Usual._NIL;
            UInt32 nCurr;
            UInt32 nDest;
            UInt32 nDot;
            __Array aStruct;
            bool bResult = false;
            __Usual cbOldErr;
            __Usual e;
            bool lAnsi = SetAnsi();
            cbOldErr = (__Usual)__ErrorBlockNoWarning((Codeblock)new Codeblocks.BreakBlock());
            try
            {
                Vulcan.Internal.CompilerServices.EnterBeginSequence();
                try
                {
                    nCurr = VODBGetSelect();
                    // The structure is taken from the table that is selected on entry, so the text
                    // file is read with the target table's field layout.
                    aStruct = __DBFLEDIT(DBStruct(), (__Array)acFields, null);
                    if (Empty((__Usual)aStruct))
                    {
                        object oThrow = __Usual.ToObject(BuildArgError(5u, 3u));
                        throw oThrow as Exception ?? new VulcanWrappedException(oThrow);
                    }
                    if (Empty(cFile))
                    {
                        object oThrow = __Usual.ToObject(BuildArgError(7u, 1u));
                        throw oThrow as Exception ?? new VulcanWrappedException(oThrow);
                    }
                    nDot = At(".", (string)cFile);
                    if (Empty((__Usual)nDot))
                    {
                        cFile += (__Usual)".TXT";
                    }
                    bool lTableAnsi = (bool)DBInfo(new __Usual[] { (__Usual)(int)Vulcan.RDD.DBInfo.DBI_ISANSI });
                    // Unlike the copy, this call passes an extra true after cDelim, and the area
                    // it creates is the one selected afterwards.
                    DBCreate(new __Usual[] { cFile, (__Usual)aStruct, (__Usual)"DELIM", (__Usual)true, (__Usual)__UniqueAlias((string)cFile), cDelim, (__Usual)true });
                    nDest = VODBGetSelect();
                    if (!lAnsi && lTableAnsi)
                    {
                        SetAnsi(true);
                    }
                    // The transfer runs from the delimited area, which is now selected, into
                    // nCurr. This is the reverse of the direction in DBCopyDelim.
                    bResult = DBTrans(new __Usual[] { (__Usual)nCurr, (__Usual)aStruct, cbForCondition, cbWhileCondition, nNext, nRecord, lRest });
                    // DBCloseArea closes the selected area, which is the delimited one, before the
                    // original area is selected again.
                    DBCloseArea();
                    VODBSetSelect((Int32)nCurr);
                }
                finally
                {
                    Vulcan.Internal.CompilerServices.ExitBeginSequence();
                }
            }
            catch (Exception __wrapperExVar)
            {
                object oException = __wrapperExVar is RuntimeWrappedException ? ((RuntimeWrappedException)__wrapperExVar).WrappedException : __wrapperExVar;
                if (oException is VulcanWrappedException)
                    oException = ((VulcanWrappedException)oException).value;
                else if (!(oException is Vulcan.Error) && oException is Exception)
                    oException = Vulcan.Error._WrapRawException((Exception)oException);
                e = new __Usual(oException);
                ((Vulcan.Error)__Usual.ToObject(e)).FuncSym = new __Symbol("DBAPPDELIM");
                // The error has been tagged with DBAPPDELIM and goes to the caller's error block.
                // Execution then continues to the restore steps.
                Eval(cbOldErr, new __Usual[] { e });
            }
            __ErrorBlockNoWarning((Codeblock)cbOldErr);
            SetAnsi(lAnsi);
            return bResult;
        }

        /// <summary>
        /// Reads a field of the current area by symbol. An unknown name raises a database error
        /// instead of returning NIL.
        /// </summary>
        public static __Usual FieldGetSym(__Symbol symField)
        {
            UInt32 nPos;
            nPos = FieldPosSym(symField);
            if (nPos == 0)
            {
                // FieldPosSym returns 0 when no field matches. Any other value is the 1-based
                // position that FieldGet expects.
                throw Vulcan.Error.VODBError(1u, 1009u, new __Array(new __Usual[] { (__Usual)symField }));
            }
            return FieldGet(nPos);
        }

        /// <returns>
        /// Position of the first match in the target {UInt or 0}, reading from left to right
        /// </returns>
        public static UInt32 MBAt2(string cSearch, string cTarget)
        {
            // Delegates directly to At2, so the result follows At2's rules for the search and its
            // return value.
            return At2(cSearch, cTarget);
        }

        /// <summary>
        /// Count the number of lines in a memo, based on the carriage return character
        /// </summary>
        /// <param name="cMemo">String to check</param>
        /// <returns>
        /// Number of lines in memo {UInt}</returns>
        public static UInt32 MLCount1(string cMemo)
        {
            // Counting starts at 1, so an empty memo reports one line.
            UInt32 nLines;
            nLines = 1;
            for (int j = 0; j <= cMemo.Length - 1; j++)
            {
                // Only '\r' advances the count. "a\r\nb" gives 2, "a\r\n" also gives 2, and text
                // split only by '\n' stays at 1. A null cMemo throws on the Length access.
                if (cMemo[j] == '\r')         // Assume CRLF
                {
                    nLines++;
                }
            }
            return nLines;
        }

        /// <summary>
        /// Sorts the current area into area nDest. fNames lists the fields to copy, fSortNames
        /// lists the sort keys, and the remaining arguments form the record scope. It returns false
        /// after recording error info when the structures or key names do not fit.
        /// </summary>
        public static bool VODBSort(UInt32 nDest, _FIELDNAMES fNames, __Usual uCobFor, __Usual uCobWhile, __Usual nNext, __Usual uRecID, bool lRest, _FIELDNAMES fSortNames)
        {
            bool lRetVal = false;
            object oCanPutRec = null;
            UInt32 nField = 0;
            // CurrentWorkareaOrFail yields null when there is no usable current area, and then the
            // method returns false without doing any other work.
            RDDBase oRdd = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBSORT");
            if (oRdd != null)
            {
                lRetVal = true;
                RDDBase oDestRdd = RDDBase.GetArea(nDest);
                DBSORTINFO ai = new DBSORTINFO(fNames.uiFieldCount, fSortNames.uiFieldCount);
                ai.dbtri.lpaDest = oDestRdd;
                ai.dbtri.uiItemCount = fNames.uiFieldCount;
                // The copied fields must be compatible between source and destination before
                // anything else is set up. Otherwise the error info names fNames.
                if (!IsStructureCompatible(ai.dbtri, fNames, oRdd, oDestRdd))
                {
                    SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBSORT", 1041u, "fNames", 1u);
                    lRetVal = false;
                }
                else
                {
                    // The transfer flags start at 1. Bit 2 is added only when the RDD answers
                    // DBI_CANPUTREC with true.
                    ai.dbtri.uiFlags = 1;
                    if (oRdd.Info(Vulcan.RDD.DBInfo.DBI_CANPUTREC, ref oCanPutRec))
                    {
                        if ((bool)oCanPutRec)
                        {
                            ai.dbtri.uiFlags |= 2;
                        }
                    }
                    // Each scope element is set only when the argument has the right type. NIL or
                    // mistyped arguments leave the DBSORTINFO default in place.
                    if (IsCodeBlock(uCobFor))
                    {
                        ai.dbtri.dbsci.itmCobFor = (ICodeblock)__Usual.ToObject(uCobFor);
                    }
                    if (IsCodeBlock(uCobWhile))
                    {
                        ai.dbtri.dbsci.itmCobWhile = (ICodeblock)__Usual.ToObject(uCobWhile);
                    }
                    if (IsNumeric(nNext))
                    {
                        ai.dbtri.dbsci.lNext = (int)nNext;
                    }
                    if (IsNumeric(uRecID))
                    {
                        ai.dbtri.dbsci.itmRecID = __Usual.ToObject(uRecID);
                    }
                    if (IsLogic((__Usual)lRest))
                    {
                        ai.dbtri.dbsci.fRest = lRest;
                    }
                    // Each key in fSortNames is written as a field name optionally followed by '/'
                    // and option letters. For example, "NAME/D" selects field NAME and ORs 256
                    // into that key's flags.
                    for (int i = 1; i <= ai.uiItemCount; i++)
                    {
                        // Without a '/', aSplit has a single element, so the key keeps its default
                        // flags and the whole text is used as the field name.
                        string[] aSplit = fSortNames.lpbName[i - 1].Split(new char[] { '/' });
                        if (aSplit.Length > 1)
                        {
                            if (aSplit[1].IndexOf('A') > -1)
                            {
                                ai.lpdbsItem[i - 1].iFlags |= 0;
                            }
                            if (aSplit[1].IndexOf('C') > -1)
                            {
                                ai.lpdbsItem[i - 1].iFlags |= 1;
                            }
                            if (aSplit[1].IndexOf('D') > -1)
                            {
                                ai.lpdbsItem[i - 1].iFlags |= 256;
                            }
                            if (aSplit[1].IndexOf('B') > -1)
                            {
                                ai.lpdbsItem[i - 1].iFlags |= 4;
                            }
                        }
                        // FieldIndex sets nField to 0 when the name is unknown. The loop then
                        // records an error naming that key and stops, so no sort is run.
                        oRdd.FieldIndex(aSplit[0], ref nField);
                        if (nField == 0)
                        {
                            SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBSORT", 1009u, "fSortNames", 8u, new __Array(new __Usual[] { (__Usual)fSortNames.lpbName[i - 1] }));
                            lRetVal = false;
                            break;
                        }
                        // The RDD reports field positions starting at 1, while the sort items hold
                        // them starting at 0.
                        ai.lpdbsItem[i - 1].iField = (int)nField - 1;
                    }
                    // oRdd.Sort is reached only if every key resolved. Its result becomes the
                    // method's result.
                    if (lRetVal)
                    {
                        lRetVal = oRdd.Sort(ai);
                    }
                }
            }
            return lRetVal;
        }

        [ClipperCallingConvention(new string[] { "nOrdinal", "xNewVal" })]
        public static __Usual RDDInfo(params __Usual[] a)
        {
            __Usual nOrdinal = a != null && a.Length > 0 ? a[0] : __Usual._NIL;
            __Usual xNewVal = a != null && a.Length > 1 ? a[1] : __Usual._NIL;
            // xNewVal is passed by reference, so the value left in it by VODBRDDInfo is what the
            // caller receives.
            VODBRDDInfo((int)nOrdinal, ref xNewVal);
            return xNewVal;
        }

        /// <summary>
        /// Converts a formatted string back to a numeric value using the given picture.
        /// </summary>
        internal static __Usual ParseByPicture(string cValue, string cSayPicture, bool lNullable)
        {
            // The string pointers created for IsDigit are collected in aPsz and released in the
            // finally, including on the early return from the date branch.
            List<IntPtr> aPsz = null;
            bool lNegative = false;
            bool lDecimal = false;
            __Usual uValue = __Usual._NIL;
            try
            {
                aPsz = new List<IntPtr>();
                string cFunctions = "";
                string cChar = "";
                string cDigits = "";
                string cDecSep = "";
                string cText = "";
                string cPicture = "";
                string cDateFormat = "";
                string cDate = "";
                int nFuncLen;
                uint nMinus, nTextLen, nPicLen, i, j, nPos, nLen, nTextPos, nStart, nTextDec, nPicDec;
                __Array aDate = __Array.__ArrayNew(new int[] { 3, 2 });
                cPicture = cSayPicture;
                // Digits are matched against the trimmed text, while the date branch below reads
                // from cValue as it was passed.
                cText = AllTrim(cValue);
                nTextLen = Len(cText);
                // A picture starting with "@" has function letters up to the first space and
                // template characters after it. For example, "@X 999" gives the functions "X" and
                // the template "999".
                if (SubStr(new __Usual[] { (__Usual)cSayPicture, (__Usual)1, (__Usual)1 }) == "@")
                {
                    // At returns 0 when there is no space, which makes nFuncLen negative. In that
                    // case the whole rest of the picture is treated as functions: "@D" gives the
                    // functions "D" and an empty template.
                    nFuncLen = (int)At(" ", cSayPicture) - 2;
                    if (nFuncLen < 0)
                    {
                        nFuncLen = (int)Len(cSayPicture) - 1;
                    }
                    cPicture = AllTrim(SubStr(new __Usual[] { (__Usual)cSayPicture, (__Usual)(nFuncLen + 2) }));
                    cFunctions = Upper(SubStr(new __Usual[] { (__Usual)cSayPicture, (__Usual)2, (__Usual)nFuncLen }));
                    // With the X function, a trailing "DB" marks the value negative and is cut
                    // off. For example, "12DB" becomes "12" with the negative flag set.
                    if (InStr("X", cFunctions) && SubStr(new __Usual[] { (__Usual)cText, (__Usual)(nTextLen - 1u), (__Usual)2 }) == "DB")
                    {
                        lNegative = true;
                        cText = AllTrim(SubStr(new __Usual[] { (__Usual)cText, (__Usual)1, (__Usual)(nTextLen - 2u) }));
                        nTextLen = Len(cText);
                    }
                    // With a parenthesis function, text wrapped in parentheses is negative. "(45)"
                    // becomes "45" with the negative flag set.
                    if ((InStr(")", cFunctions) || InStr("(", cFunctions)) && SubStr(new __Usual[] { (__Usual)cText, (__Usual)1, (__Usual)1 }) == "(" && SubStr(new __Usual[] { (__Usual)cText, (__Usual)nTextLen, (__Usual)1 }) == ")")
                    {
                        lNegative = true;
                        cText = AllTrim(SubStr(new __Usual[] { (__Usual)cText, (__Usual)2, (__Usual)(Len(cText) - 2u) }));
                        nTextLen = Len(cText);
                    }
                    else if (InStr("C", cFunctions) && SubStr(new __Usual[] { (__Usual)cText, (__Usual)(nTextLen - 1u), (__Usual)2 }) == "CR")
                    {
                        // A trailing "CR" under the C function is removed without changing the
                        // sign.
                        cText = AllTrim(SubStr(new __Usual[] { (__Usual)cText, (__Usual)1, (__Usual)(nTextLen - 2u) }));
                        nTextLen = Len(cText);
                    }
                    // With the D function, the text is read as a date. Each row of aDate holds the
                    // start position and length of one part: the month in row 0, the day in row 1
                    // and the year in row 2.
                    if (InStr("D", cFunctions))
                    {
                        cDateFormat = GetDateFormat();
                        aDate.__SetElement((__Usual)At("MM", cDateFormat), new int[] { 0, 0 });
                        aDate.__SetElement((__Usual)2, new int[] { 0, 1 });
                        aDate.__SetElement((__Usual)At("DD", cDateFormat), new int[] { 1, 0 });
                        aDate.__SetElement((__Usual)2, new int[] { 1, 1 });
                        if (InStr("YYYY", cDateFormat))
                        {
                            aDate.__SetElement((__Usual)At("YYYY", cDateFormat), new int[] { 2, 0 });
                            aDate.__SetElement((__Usual)4, new int[] { 2, 1 });
                        }
                        else
                        {
                            aDate.__SetElement((__Usual)At("YY", cDateFormat), new int[] { 2, 0 });
                            aDate.__SetElement((__Usual)2, new int[] { 2, 1 });
                        }
                        // order the date parts by their position in the date format
                        for (i = 1; i <= 2; i++)
                        {
                            for (j = 1; j <= 2; j++)
                            {
                                // This pass swaps neighbouring rows whose start positions are out
                                // of order. Two passes over three rows are enough to sort them, so
                                // a format that begins with the day lists the day row first.
                                if (aDate.__GetElement(new int[] { (int)j - 1, 0 }) > aDate.__GetElement(new int[] { (int)j, 0 }))
                                {
                                    nPos = (uint)aDate.__GetElement(new int[] { (int)j, 0 });
                                    nLen = (uint)aDate.__GetElement(new int[] { (int)j, 1 });
                                    aDate.__SetElement(aDate.__GetElement(new int[] { (int)j - 1, 0 }), new int[] { (int)j, 0 });
                                    aDate.__SetElement(aDate.__GetElement(new int[] { (int)j - 1, 1 }), new int[] { (int)j, 1 });
                                    aDate.__SetElement((__Usual)nPos, new int[] { (int)j - 1, 0 });
                                    aDate.__SetElement((__Usual)nLen, new int[] { (int)j - 1, 1 });
                                }
                            }
                        }
                        for (i = 1; i <= 3; i++)
                        {
                            // The parts are cut from cValue in format order and joined without
                            // separators. Val then turns the joined digits into the returned
                            // number.
                            cDate += SubStr(new __Usual[] { (__Usual)cValue, aDate.__GetElement(new int[] { (int)i - 1, 0 }), aDate.__GetElement(new int[] { (int)i - 1, 1 }) });
                        }
                        uValue = Val(cDate);
                        return uValue;
                    }
                }
                // A value counts as negative when the text has more minus signs than the template.
                // For example, "-12" against "999" sets the flag, while "-12" against "-99" does
                // not.
                nMinus = Occurs("-", cText);
                if (nMinus != 0)
                {
                    if (nMinus > Occurs("-", cPicture))
                    {
                        lNegative = true;
                    }
                }
                // With no template, every digit of the text is read by Val. Abs removes any sign,
                // because the sign is applied from lNegative at the end.
                if (cPicture == "")
                {
                    uValue = Abs(Val(cText));
                }
                else
                {
                    // The text is searched for the decimal separator set at runtime, while the
                    // template always marks decimals with ".". A missing separator is placed just
                    // past the end of the string.
                    cDecSep = Chr(SetDecimalSep());
                    nPicLen = Len(cPicture);
                    nTextDec = At(cDecSep, cText);
                    if (nTextDec == 0)
                    {
                        nTextDec = nTextLen + 1;
                    }
                    nPicDec = At(".", cPicture);
                    if (nPicDec == 0)
                    {
                        nPicDec = nPicLen + 1;
                    }
                    // The text and template are aligned on their decimal points. Template "999.99"
                    // with text "5.25" gives nStart 3, so '5' is read at template position 3.
                    // Template "99" with text "1234" gives nTextPos 2, so only "34" falls under
                    // the template.
                    if (nTextDec > nPicDec)
                    {
                        nTextPos = nTextDec - nPicDec;
                        nStart = 1;
                    }
                    else
                    {
                        nStart = nPicDec - nTextDec + 1;
                        nTextPos = 0;
                    }
                    // Text positions are read one at a time alongside template positions. The loop
                    // stops early once the text runs out.
                    for (i = nStart; i <= nPicLen; i++)
                    {
                        nTextPos++;
                        if (nTextPos > nTextLen)
                        {
                            break;
                        }
                        cChar = SubStr(new __Usual[] { (__Usual)cText, (__Usual)nTextPos, (__Usual)1 });
                        // The first decimal separator closes the integer part. Its digits become
                        // uValue, or NIL when nullable and empty, and collection restarts for the
                        // fraction.
                        if (cChar == cDecSep && !lDecimal)
                        {
                            if (Empty((__Usual)cDigits) && lNullable)
                            {
                                uValue = __Usual._NIL;
                            }
                            else
                            {
                                uValue = Val(cDigits);
                            }
                            cDigits = "";
                            lDecimal = true;
                        }
                        // Only template positions 9, #, $ and * take digits. Characters under any
                        // other template position, such as commas, are dropped. A '-' under a
                        // digit position marks the value negative.
                        if (InStr(SubStr(new __Usual[] { (__Usual)cPicture, (__Usual)i, (__Usual)1 }), "9#$*"))
                        {
                            if (IsDigit(new PszString(Vulcan.Internal.CompilerServices.String2Psz(cChar, aPsz))))
                            {
                                cDigits += cChar;
                            }
                            else if (cChar == "-")
                            {
                                lNegative = true;
                            }
                        }
                    }
                    // Text left over after the template ends is appended unfiltered to the current
                    // digit string.
                    if (nTextPos < nTextLen)
                    {
                        cDigits += SubStr(new __Usual[] { (__Usual)cText, (__Usual)(nTextPos + 1u), (__Usual)(nTextLen - nTextPos) });
                    }
                    // In the "5.25" example, cDigits is "25", so SetDecimal is set to 2 while 25 /
                    // 10^2 is added to 5. The previous decimal setting is restored straight after.
                    if (lDecimal)
                    {
                        i = Len(cDigits);
                        if (i != 0)
                        {
                            uint nOldDecimal = SetDecimal(i);
                            if (!(Empty((__Usual)cDigits) && lNullable))
                            {
                                uValue += Val(cDigits) / (__Usual)Math.Pow(10d, (double)i);
                            }
                            SetDecimal(nOldDecimal);
                        }
                    }
                    else if (Empty((__Usual)cDigits) && lNullable)
                    {
                        // The nullable check runs only when there was no separator: with no digits
                        // at all, the result is NIL instead of zero.
                        uValue = __Usual._NIL;
                    }
                    else
                    {
                        uValue = Val(cDigits);
                    }
                }
                // The sign from DB, parentheses, extra minus signs or a '-' in a digit position is
                // applied once, here.
                if (lNegative)
                {
                    uValue = -uValue;
                }
                return uValue;
            }
            finally
            {
                Vulcan.Internal.CompilerServices.String2PszRelease(aPsz);
            }
        }

        [ClipperCallingConvention(new string[] { "nRelation" })]
        public static uint DBRSelect(params __Usual[] a)
        {
            __Usual nRelation = a != null && a.Length > 0 ? a[0] : __Usual._NIL;
            // When the relation number is omitted, relation 1 is used.
            Default(ref nRelation, (__Usual)1);
            return VODBRSelect((uint)nRelation);
        }

        /// <summary>
        /// The attribute's error flag makes any call to this method fail to compile. The body just
        /// returns false.
        /// </summary>
        [Obsolete("'_RegisterExit()' is not supported.  Use an event handler added to the AppDomain.CurrentDomain:ProcessExit event instead", true)]
        public static unsafe bool _RegisterExit(void* ptrFunc)
        {
            return false;
        }

        /// <summary>
        /// Changes the process's current directory and returns 0 on success, or -1 if any exception
        /// occurs, such as a missing directory or a denied access.
        /// </summary>
        public static int DirChange(string c)
        {
            int nResult = 0;
            try
            {
                Vulcan.Internal.CompilerServices.EnterBeginSequence();
                try
                {
                    System.IO.Directory.SetCurrentDirectory(c);
                }
                finally
                {
                    Vulcan.Internal.CompilerServices.ExitBeginSequence();
                }
            }
            catch
            {
                nResult = -1;
            }
            return nResult;
        }

        /// <summary>
        /// Calls fail to compile because of the error flag on this attribute. The body returns
        /// null.
        /// </summary>
        [Obsolete("DynToOldSpaceObject() is not supported", true)]
        public static object DynToOldSpaceObject(object o)
        {
            return null;
        }

        /// <summary>
        /// Return a lower case version of the passed in string
        /// </summary>
        /// <param name="s">
        /// The string to convert
        /// </param>
        public static string Lower(string s)
        {
            // ToLower uses the current culture's casing rules. A null string throws.
            return s.ToLower();
        }

        /// <summary>
        /// Retrieve the filter expression of the selected work area.
        /// </summary>
        /// <returns>
        /// String containing the expression or an empty string.
        /// </returns>
        public static string VODBFilter()
        {
            string cExpr = "";
            // The expression stays empty when there is no current area or the RDD returns no
            // filter text.
            RDDBase oRdd = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBFILTER");
            if (oRdd != null)
            {
                oRdd.FilterText(ref cExpr);
            }
            return cExpr;
        }

        /// <summary>
        /// Transfer the records (and fields) from the current area to the area nTo.
        /// </summary>
        /// <returns>
        /// Logical value indicating success (.T.) or failure (.F.)
        /// </returns>
        [ClipperCallingConvention(new string[] { "nTo", "aStru", "uCobFor", "uCobWhile", "nNext", "nRecNo", "lRest" })]
        public static bool DBTrans(params __Usual[] a)
        {
            __Usual nTo = a != null && a.Length > 0 ? a[0] : __Usual._NIL;
            __Usual aStru = a != null && a.Length > 1 ? a[1] : __Usual._NIL;
            __Usual uCobFor = a != null && a.Length > 2 ? a[2] : __Usual._NIL;
            __Usual uCobWhile = a != null && a.Length > 3 ? a[3] : __Usual._NIL;
            __Usual nNext = a != null && a.Length > 4 ? a[4] : __Usual._NIL;
            __Usual nRecNo = a != null && a.Length > 5 ? a[5] : __Usual._NIL;
            __Usual lRest = a != null && a.Length > 6 ? a[6] : __Usual._NIL;
            _FIELDNAMES sAStru;
            bool lRetCode;
            // A WHILE condition forces REST to true, and a missing REST defaults to false, before
            // the values are passed to VODBTrans.
            if (!IsNil(uCobWhile))
            {
                lRest = (__Usual)true;
            }
            if (IsNil(lRest))
            {
                lRest = (__Usual)false;
            }
            // The field names from aStru are converted to the structure VODBTrans takes and
            // released right after the call.
            sAStru = _allocFieldNames((__Array)aStru);
            lRetCode = VODBTrans((uint)nTo, sAStru, uCobFor, uCobWhile, nNext, nRecNo, (bool)lRest);
            _freeFieldNames(sAStru);
            // On failure, the result of DoError is returned, so the error handling decides the
            // final value.
            if (!lRetCode)
            {
                lRetCode = (bool)DoError("DBTRANS");
            }
            return lRetCode;
        }

        /// <summary>
        /// Calculate the base 10 logarithm of the supplied parameter
        /// </summary>
        /// <param name="n">
        /// Number to calculate logarithm of
        /// </param>
        /// <remarks>
        /// Uses .NET BCL method Math.Log10</remarks>
        /// <returns>
        /// Base 10 logarithm of parameter {double}
        /// </returns>
        public static double Log10(double n)
        {
            return Math.Log10(n);
        }

        public static string NetName()
        {
            // Environment.MachineName gives the local computer's NetBIOS name.
            return Environment.MachineName;
        }

        /// <summary>
        /// This function sets the specified field to the given value.
        /// </summary>
        /// <param name="alias">
        /// Unique alias of workarea used to find specified fieldname
        /// </param>
        /// <param name="fieldName">
        /// field to update on the found workarea
        /// </param>
        /// <param name="value">
        /// value to update the field with
        /// </param>
        /// <returns>
        /// New value of field
        /// </returns>
        /// <remarks>
        /// The alias is resolved to a work area number using the SELECT function. If no work area is found with the specified alias, an error is thrown.</remarks>
        [DebuggerStepThrough]
        public static __Usual __FieldSetWa(string @alias, string fieldName, __Usual value)
        {
            // Select returns 0 when no area has the alias, which leads to the error below.
            uint workArea = Select(new __Usual[] { (__Usual)@alias });
            uint oldWA = State.CurrentWorkarea;
            if (workArea != 0)
            {
                // The target area is made current only for the assignment. The finally restores
                // the previous area even if __FieldSet throws.
                State.CurrentWorkarea = workArea;
                try
                {
                    __FieldSet(fieldName, value);
                }
                finally
                {
                    State.CurrentWorkarea = oldWA;
                }
            }
            else
            {
                throw Vulcan.Error.VODBError(1u, 1010u, new __Array(new __Usual[] { (__Usual)@alias }));
            }
            // The value passed in is returned as it is, not read back from the field.
            return value;
        }

        /// <summary>
        /// This function retrieves the current Vulcan error info data structure.
        /// </summary>
        /// <returns>
        /// Errorinfo structure
        /// </returns>
        public static ErrorInfo _VODBErrInfoPtr()
        {
            return State.ErrInfo;
        }

        /// <summary>
        /// The Type function returns the data type of a macro expression.
        /// </summary>
        /// <param name="cString">
        /// Macro expression to test.
        /// </param>
        /// <returns>
        /// The value type of the evaluated expression, "U" when it refers to something unknown,
        /// or "UE" when the expression is empty or wrong.
        /// </returns>
        [ClipperCallingConvention(new string[] { "cString" })]
        public static string Type(params __Usual[] a)
        {
            __Usual cString = a != null && a.Length > 0 ? a[0] : __Usual._NIL;
            string cRet = "";
            // A null or empty expression gives "UE" without trying to evaluate it.
            if (string.IsNullOrEmpty((string)cString))
            {
                cRet = "UE";
            }
            else
            {
                try
                {
                    // The expression is actually run, so any side effects it has take place.
                    // Exceptions other than the two caught here reach the caller.
                    __Usual uRet = Evaluate((string)cString);
                    cRet = ValType(uRet);
                }
                catch (MacroCompilerException e)
                {
                    // Macro compiler errors numbered above 2799 map to "U" and all others to "UE".
                    // For runtime errors, the GenCode 14 or SubCode 1009 cases map to "U".
                    cRet = e.ErrorNumber > 2799 ? "U" : "UE";
                }
                catch (Vulcan.Error e)
                {
                    cRet = (e.GenCode == 14u || e.SubCode == 1009u) ? "U" : "UE";
                }
            }
            return cRet;
        }

        /// <summary>
        /// Create a new array from the passed elements
        /// </summary>
        /// <param name="dwElement">
        /// Position that must lie within the passed elements
        /// </param>
        /// <param name="aDim">
        /// The elements for the new array
        /// </param>
        /// <exception cref="System.Exception">Thrown when the dwElement parameter is invalid</exception>
        public static __Array ArrayInit(UInt32 dwElement, ref __Usual[] aDim)
        {
            // dwElement is only checked against the element count. It may be 0 or any value up to
            // the count, and it has no further effect.
            if (dwElement > (UInt32)aDim.Length)
            {
                throw Vulcan.Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:ARRAYINIT", "dwElement", 1u, SR.GetString("ArrayBounds"), new __Array(new __Usual[] { (__Usual)dwElement }));
            }
            __Array aRet = new __Array(new __Usual[0]);
            // Every element of aDim is appended in order, so the result has the same length as
            // aDim.
            for (int i = 1; i <= aDim.Length; i++)
            {
                AAdd(aRet, aDim[i - 1]);
            }
            return aRet;
        }

        /// <summary>
        /// Method to position on next matching record
        /// </summary>
        /// <param name="uCobFor">
        /// FOR condition
        /// </param>
        /// <param name="uCobWhile">
        /// WHILE condition
        /// </param>
        /// <param name="nNext">
        /// Next number of records to process
        /// </param>
        /// <param name="uRecId">
        /// RecordId to start from
        /// </param>
        /// <param name="lRest">
        /// Process all records
        /// </param>
        /// <remarks>We build a scope from the parameters, set that scope and then skip forward using that scope</remarks>
        /// <returns>
        /// Indication of success
        /// </returns>
        public static bool VODBLocate(__Usual uCobFor, __Usual uCobWhile, Int32 nNext, __Usual uRecId, bool lRest)
        {
            bool lRes = false;
            RDDBase oRdd = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBLOCATE");
            DBSCOPEINFO info;
            IntPtr scope = IntPtr.Zero;
            if (oRdd != null)
            {
                // The scope combines the FOR and WHILE blocks, the NEXT count, REST and an
                // optional start record. A NIL uRecId leaves itmRecID unset.
                info = new DBSCOPEINFO();
                info.itmCobFor = (ICodeblock)__Usual.ToObject(uCobFor);
                info.itmCobWhile = (ICodeblock)__Usual.ToObject(uCobWhile);
                info.fRest = lRest;
                info.lNext = nNext;
                if (!IsNil(uRecId))
                {
                    info.itmRecID = __Usual.ToObject(uRecId);
                }
                // The scope is set and the skip done under one lock on the RDD. Other callers that
                // lock the same object cannot change its scope between the two steps.
                lock (oRdd)
                {
                    oRdd.SetScope(info, ref scope);
                    lRes = oRdd.SkipScope(scope, 1);
                }
            }
            return lRes;
        }

        /// <summary>
        /// Builds a DBCMD error from the current error info, overwriting its codes and severity and
        /// marking it as not defaultable. DBCopyDelim raises it when no table is in use.
        /// </summary>
        internal static __Usual BuildDbCommandError()
        {
            Vulcan.Error e = ErrorBuild(_VODBErrInfoPtr());
            e.GenCode = 35u;
            e.SubCode = 1050u;
            e.SubSystem = "DBCMD";
            e.Severity = 2u;
            e.CanDefault = false;
            return new __Usual((object)e);
        }
    }
}
