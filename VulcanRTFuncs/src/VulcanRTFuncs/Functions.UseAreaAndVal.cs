/*
 * Runtime helpers for table workareas, plus string, number, array and error-block utilities, all
 * static members of one partial class. Workarea calls act on the area number kept in
 * State.CurrentWorkarea: VODBSymSelect and VODBUseArea change it, and VODBClearRelation and
 * VODBFLock fetch the driver for it through CurrentWorkareaOrFail. The DBGoTop, DBGoBottom and
 * DBPack wrappers turn a false result into a call to DoError. Opening a table runs from a driver
 * list to a driver name to a driver type, and the last overload closes the slot, registers the
 * driver under its alias and then opens the file. _DBCreate swaps in a break error block with
 * __ErrorBlockNoWarning so failures reach its catch, then restores the previous block.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Vulcan;
using Vulcan.Internal;
using Vulcan.Runtime;
using System.Reflection;
using Codeblocks;
using Vulcan.RDD;

namespace VulcanRTFuncs {
    sealed public partial class Functions {
        #region "Functions"
        /// <summary>
        /// Selects a workarea by alias and returns its number. A symbol equal to 0 selects nothing
        /// and returns the current area. An alias that resolves to 0 is not found, so the selection
        /// stays as it was and 0 is returned.
        /// </summary>
        public static uint VODBSymSelect(__Symbol symAlias) {
            uint nArea;
            if (symAlias == 0) {
                nArea = State.CurrentWorkarea;
            } else {
                nArea = VulcanRTFuncs.Functions.AliasToWorkarea((string)symAlias);
                if (nArea != 0) {
                    VulcanRTFuncs.Functions.VODBSetSelect((int)nArea);
                }
            }
            return nArea;
        }
        /// <summary>
        /// An alias counts as free when AliasToWorkarea finds no area for it and returns 0.
        /// </summary>
        internal static bool AliasIsFree(string cAlias) {
            return VulcanRTFuncs.Functions.AliasToWorkarea(cAlias) == 0;
        }
        public static bool DBCommitAll() {
            return VODBCommitAll();
        }
        /// <summary>
        /// When VODBGoTop fails, the value DoError returns becomes the result, so an error handler
        /// can still report success.
        /// </summary>
        public static bool DBGoTop() {
            bool lOk = VODBGoTop();
            if (!lOk) {
                lOk = DoError("DBGOTOP");
            }
            return lOk;
        }
        /// <summary>
        /// Returns the HINSTANCE of the module that contains the Error type, cast to a raw pointer.
        /// </summary>
        public unsafe static void* GetNatDllHandle() {
            return (void*)(IntPtr)Marshal.GetHINSTANCE(typeof(Error).Module);
        }
        /// <summary>
        /// Counts non-overlapping ordinal matches of cSearch in cTarget, starting at the 1-based
        /// position nOffSet. A null or empty argument gives 0.
        /// </summary>
        public static uint Occurs3(string cSearch, string cTarget, uint nOffSet) {
            uint result;
            if ((String.IsNullOrEmpty(cSearch)) || (String.IsNullOrEmpty(cTarget))) {
                result = 0;
            } else {
                // Turns the 1-based offset into a 0-based index. An offset of 0 is treated like 1,
                // so both search from the first character.
                if (nOffSet != 0) {
                    nOffSet--;
                }
                uint nCount = 0;
                int index = 0;
                // An offset past the end of the target skips the loop, and the count stays 0.
                if (nOffSet < cTarget.Length) {
                    while (true) {
                        index = cTarget.IndexOf(cSearch, (int)nOffSet, StringComparison.Ordinal);
                        if (index < 0) {
                            break;
                        }
                        nCount++;
                        // The next search starts right after the current match, so matches never
                        // overlap. For "aa" in "aaaa" from offset 0, matches at 0 and 2 give 2.
                        // From offset 2 the search starts at index 1 and finds one match at 1.
                        nOffSet = (uint)(index + cSearch.Length);
                    }
                }
                result = nCount;
            }
            return result;
        }
        /// <summary>
        /// Packs the bytes as 0x00BBGGRR. Red 0x12, green 0x34 and blue 0x56 give 0x563412.
        /// </summary>
        public static int RGB(byte red, byte green, byte blue) {
            return ((blue << 0x10) | ((green << 8) | red));
        }
        /// <summary>
        /// Returns the current error block. When none is set yet, it creates a DefErrorBlock first
        /// and stores it as the current block.
        /// </summary>
        internal static Codeblock __ErrorBlockNoWarning() {
            if (CurrentErrorBlock == null) {
                CurrentErrorBlock = new DefErrorBlock();
            }
            return CurrentErrorBlock;
        }
        /// <summary>
        /// Installs cbNew as the error block and returns the block that ErrorBlock() reported
        /// before the swap. The caller keeps that block so it can put it back later.
        /// </summary>
        internal static Codeblock __ErrorBlockNoWarning(Codeblock cbNew) {
            Codeblock oldBlock = VulcanRTFuncs.Functions.ErrorBlock();
            CurrentErrorBlock = cbNew;
            return oldBlock;
        }
        /// <summary>
        /// Copies the elements of the runtime array into a plain __Usual[] in the same order, then
        /// sends cName to o with them. The loop counter is 1-based, but the element indexes are
        /// 0-based.
        /// </summary>
        public static __Usual _SendClassParams(object o, string cName, __Array args) {
            int count = args.Count;
            __Usual[] usualArray = new __Usual[count];
            for (int i = 1; i <= count; i++) {
                usualArray[i - 1] = args.__GetElement(i - 1);
            }
            return __Send(o, cName, usualArray);
        }
        public static bool DBGoBottom() {
            bool lOk = VODBGoBottom();
            if (!lOk) {
                lOk = DoError("DBGOBOTTOM");
            }
            return lOk;
        }
        /// <summary>
        /// Positional parameters: a[0] is the driver name.
        /// </summary>
        [ClipperCallingConvention(new string[] { "cDriver" })]
        public static string RDDSetDefault(params __Usual[] a) {
            __Usual cDriver = default;
            if ((a != null) && (a.Length > 0)) {
                cDriver = a[0];
            }
            // A non-string argument, or a string that is empty after trimming, is replaced by NIL.
            // Only a usable name is passed on to RDDInfo.
            if (!IsString(cDriver)) {
                cDriver = __Usual._NIL;
            } else if ((cDriver == "") || (Functions.Empty((__Usual)Functions.Trim((string)cDriver)))) {
                cDriver = __Usual._NIL;
            }
            return (string)RDDInfo(new __Usual[] { (__Usual)102, cDriver });
        }
        [Obsolete("'_GetFirstParam()' is not supported", true)]
        public unsafe static __Usual _GetFirstParam(ref void* pptrStart, void* ptrFirst, uint dwTypeFirst, uint dwType) {
            return __Usual._NIL;
        }
        /// <summary>
        /// A null array is returned as is, without an error. A null block throws an argument error
        /// that names parameter 2. This overload walks from element 1 over aArray.Length elements.
        /// </summary>
        public static __Array AEval(__Array aArray, Codeblock cbBlock) {
            __Array result;
            if (aArray == null) {
                result = aArray;
            } else {
                if (cbBlock == null) {
                    throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:AEVAL", "cbBlock", 2);
                }
                result = _AEvalHelper(aArray, cbBlock, 1, aArray.Length, false, false);
            }
            return result;
        }
        public static __Array AEval(__Array aArray, Codeblock cbBlock, int nStart) {
            __Array result;
            if (aArray == null) {
                result = aArray;
            } else {
                if (cbBlock == null) {
                    throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:AEVAL", "cbBlock", 2u);
                }
                result = _AEvalHelper(aArray, cbBlock, nStart, aArray.Length, false, false);
            }
            return result;
        }
        /// <summary>
        /// The __Usual start and count are turned into concrete values by _xEvalCheckArgs, measured
        /// against the array length, and the results are passed to _AEvalHelper.
        /// </summary>
        public static __Array AEval(__Array aArray, Codeblock cbBlock, __Usual nStart, __Usual nCount) {
            __Array result;
            if (aArray == null) {
                result = aArray;
            } else {
                if (cbBlock == null) {
                    throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:AEVAL", "cbBlock", 2);
                }
                int nActualStart = 0;
                int nActualCount = 0;
                Functions._xEvalCheckArgs((int)aArray.Length, nStart, nCount, ref nActualStart, ref nActualCount);
                result = _AEvalHelper(aArray, cbBlock, nActualStart, nActualCount, false, false);
            }
            return result;
        }
        /// <summary>
        /// Start and count are passed to _AEvalHelper without any checks here.
        /// </summary>
        public static __Array AEval(__Array aArray, Codeblock cbBlock, int nStart, int nCount) {
            __Array result;
            if (aArray == null) {
                result = aArray;
            } else {
                if (cbBlock == null) {
                    throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:AEVAL", "cbBlock", 2u);
                }
                result = _AEvalHelper(aArray, cbBlock, nStart, nCount, false, false);
            }
            return result;
        }
        /// <summary>
        /// Maps a message number to a resource key and looks it up through SR. For example, 5 gives
        /// "RT_MSG_ERR_5". Numbers above 59 (0x3b) use the generic unknown-error key.
        /// </summary>
        public static string ErrString(uint uiMsg) {
            string str = "";
            if ((int)uiMsg > 0x3b) {
                str = "RT_MSG_ERR_UNKNOWN";
            } else {
                str = "RT_MSG_ERR_" + uiMsg.ToString();
            }
            return SR.GetString(str);
        }
        public static string GetAMExt() {
            return State.AMExt;
        }
        [Obsolete("'UnregisterKid()' is not supported", true)]
        public static void UnRegisterKid(object o) {
        }
        /// <summary>
        /// Looks only at the first character. A null or empty string is not alphabetic.
        /// </summary>
        public static bool IsAlpha(string c) {
            bool lIsAlpha = false;
            if (!String.IsNullOrEmpty(c)) {
                lIsAlpha = char.IsLetter(c, 0);
            }
            return lIsAlpha;
        }
        /// <summary>
        /// A PszString equal to one built from a null string counts as empty and gives false.
        /// Otherwise only the first character is tested.
        /// </summary>
        public static bool IsAlpha(PszString c) {
            bool lIsAlpha = false;
            if (c != new PszString((string)null)) {
                lIsAlpha = char.IsLetter((char)c[0]);
            }
            return lIsAlpha;
        }
        [CLSCompliant(false)]
        public unsafe static bool MemCheckPtr(void* p, uint wBytes) {
            MemBlockStart* start = null;
            bool lValid = false;
            try {
                if (_ValidPtr(p, ref start)) {
                    if ((*start).dwSize == wBytes) {
                        lValid = true;
                    }
                }
            } catch {
                lValid = false;
            }
            return lValid;
        }
        public static DialogResult ErrorDialog(Exception e) {
            ErrorDialog dialog = new ErrorDialog(e);
            return dialog.ShowDialog();
        }
        public static DialogResult ErrorDialog(string txt) {
            ErrorDialog dialog = new ErrorDialog(txt);
            return dialog.ShowDialog();
        }
        /// <summary>
        /// CurrentWorkareaOrFail returns null when there is no usable area, and the result then
        /// stays false.
        /// </summary>
        public static bool VODBClearRelation() {
            bool lOk = false;
            RDDBase oRDD = VulcanRTFuncs.Functions.CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBCLEARRELATION");
            if (oRDD != null) {
                lOk = oRDD.ClearRel();
            }
            return lOk;
        }
        /// <summary>
        /// Both the object and the instance variable name are required, and each has its own
        /// argument number in the error. The read itself goes through LateBoundGet.
        /// </summary>
        public static __Usual IVarGetSelf(object oObject, string sInstanceVar) {
            if (oObject == null) {
                throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:IVARGETSELF", "oObject", 1);
            }
            if (String.IsNullOrEmpty(sInstanceVar)) {
                throw Error.NullArgumentError("VULCANRTFUNCS.FUNCTIONS:IVARGETSELF", "sInstanceVar", 2);
            }
            return Functions.LateBoundGet(oObject, sInstanceVar, true);
        }
        /// <summary>
        /// wHigh fills the top 16 bits and wLow the bottom 16. wLow 1 and wHigh 2 give 0x00020001.
        /// </summary>
        public static uint MakeDWord(ushort wLow, ushort wHigh) {
            return (uint)((wHigh << 16) | wLow);
        }
        public static uint RAt2(string cSearch, string cTarget) {
            return Functions.RAt(cSearch, cTarget);
        }
        /// <summary>
        /// String.Copy returns a new string instance with the same characters as c.
        /// </summary>
        public static string SClone(string c) {
            return String.Copy(c);
        }
        public static uint RAtLine2(string cSearch, string cTarget) {
            return Functions.RAtLine(cSearch, cTarget);
        }
        [Obsolete("'InCollect()' is not supported and always returns FALSE")]
        public static bool InCollect() {
            return false;
        }
        public static ushort Bin2W(string c) {
            return (ushort)VulcanRTFuncs.Functions.Bin2I(c);
        }
        /// <summary>
        /// When VODBPack fails, the result comes from DoError, as in DBGoTop.
        /// </summary>
        public static bool DBPack() {
            bool lOk = VODBPack();
            if (!lOk) {
                lOk = DoError("DBPACK");
            }
            return lOk;
        }
        public static uint GetTickCountLow() {
            return (uint)(Environment.TickCount * 10);
        }
        /// <summary>
        /// Sets the flag and returns the value it had before, so a caller can restore it. The
        /// overload with no arguments only reads the flag.
        /// </summary>
        public static bool SetScience(bool l) {
            bool science = State.Science;
            State.Science = l;
            return science;
        }
        public static bool SetScience() {
            return State.Science;
        }
        /// <summary>
        /// Looks for x, using inexact equality, at 1-based positions from nStart toward nSize, and
        /// checks at most nCount elements. It returns the first matching position, or 0. When
        /// nStart is below nSize it walks forward: nStart 2, nSize 5 and nCount 2 check positions 2
        /// and 3. Otherwise it walks backward from nStart down to nSize.
        /// </summary>
        internal static uint ScanArrayForValue2(__Array a, __Usual x, uint nStart, uint nCount, uint nSize) {
            uint n;
            uint nFound = 0;
            if (nStart < nSize) {
                for (n = nStart; n <= nSize; n++) {
                    if (nCount == 0) {
                        break;
                    }
                    __Usual uElement = a.__GetElement((int)(n - 1));
                    if (__Usual.__InexactEquals(uElement, x)) {
                        nFound = n;
                        break;
                    }
                    nCount--;
                }
            } else {
                for (n = nStart; n >= nSize; n--) {
                    if (nCount == 0) {
                        break;
                    }
                    __Usual uElement = a.__GetElement((int)(n - 1));
                    if (__Usual.__InexactEquals(uElement, x)) {
                        nFound = n;
                        break;
                    }
                    nCount--;
                }
            }
            return nFound;
        }
        /// <summary>
        /// Maps type codes 0 to 22 (0x16) to their names. Code 20, and any code not listed, gives
        /// "UNKNOWN".
        /// </summary>
        public static string TypeString(uint nType) {
            string str = "";
            if (nType == 0) {
                str = "NIL";
            } else if (nType == 1) {
                str = "LONGINT";
            } else if (nType == 2) {
                str = "DATE";
            } else if (nType == 3) {
                str = "NUMERIC";
            } else if (nType == 4) {
                str = "FIXED";
            } else if (nType == 5) {
                str = "ARRAY";
            } else if (nType == 6) {
                str = "OBJECT";
            } else if (nType == 7) {
                str = "STRING";
            } else if (nType == 8) {
                str = "LOGIC";
            } else if (nType == 9) {
                str = "CODEBLOCK";
            } else if (nType == 10) {
                str = "SYMBOL";
            } else if (nType == 11) {
                str = "BYTE";
            } else if (nType == 12) {
                str = "SHORTINT";
            } else if (nType == 13) {
                str = "WORD";
            } else if (nType == 14) {
                str = "DWORD";
            } else if (nType == 15) {
                str = "REAL4";
            } else if (nType == 0x10) {
                str = "REAL8";
            } else if (nType == 0x11) {
                str = "PSZ";
            } else if (nType == 0x12) {
                str = "PTR";
            } else if (nType == 0x13) {
                str = "USUAL";
            } else if (nType == 20) {
                str = "UNKNOWN";
            } else if (nType == 0x15) {
                str = "@";
            } else if (nType == 0x16) {
                str = "CLASSOBJECT";
            } else {
                str = "UNKNOWN";
            }
            return str;
        }
        /// <summary>
        /// Only INT64, INT and FLOAT values are accepted, and each keeps its own type. Any other
        /// type falls through to the argument error.
        /// </summary>
        public static __Usual Abs(__Usual u) {
            switch (u.UsualType) {
                case Vulcan.UsualType.INT64:
                    return (__Usual)Math.Abs((long)u);

                case Vulcan.UsualType.INT:
                    return (__Usual)Math.Abs((int)u);

                case Vulcan.UsualType.FLOAT:
                    return (__Usual)AbsFloat((__VOFloat)u);
            }
            throw Error.ArgumentError("VULCANRTFUNCS.FUNCTIONS:ABS", "u", 1, SR.GetString("ArgNotNumeric"), new __Array(new __Usual[] { u }));
        }
        /// <summary>
        /// Builds a double from the low byte of each of the first 8 characters. The bytes are read
        /// in the machine's byte order by BitConverter. Characters after the eighth are ignored,
        /// and a string shorter than 8 gives 0.
        /// </summary>
        public static double Bin2Real8(string c) {
            double nValue = 0;
            if (c.Length >= 8) {
                byte[] buffer = new byte[] { (byte)(c[0] & 0xff), (byte)(c[1] & 0xff), (byte)(c[2] & 0xff), (byte)(c[3] & 0xff), (byte)(c[4] & 0xff), (byte)(c[5] & 0xff), (byte)(c[6] & 0xff), (byte)(c[7] & 0xff) };
                nValue = BitConverter.ToDouble(buffer, 0);
            }
            return nValue;
        }
        /// <summary>
        /// Locks on the driver object, so calls on the same workarea run one at a time.
        /// </summary>
        public static bool VODBFLock() {
            bool lOk = false;
            RDDBase oRDD = VulcanRTFuncs.Functions.CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBFLOCK");
            if (oRDD != null) {
                Monitor.Enter(oRDD);
                try {
                    DBLOCKINFO dblockinfo = default;
                    // fResult starts as false, so if the driver leaves it unset the lock is
                    // reported as failed.
                    dblockinfo.fResult = false;
                    dblockinfo.uiMethod = DBLOCKINFO.LockMethod.File;
                    oRDD.Lock(ref dblockinfo);
                    lOk = dblockinfo.fResult;
                } finally {
                    Monitor.Exit(oRDD);
                }
            }
            return lOk;
        }
        /// <summary>
        /// Opens the table with the driver at position uiRddCount - 1 of the list. An empty name
        /// array is rejected before it is indexed.
        /// </summary>
        public static bool VODBUseArea(bool lNew, _RDDLIST rddList, string cName, string cAlias, bool lShare, bool lReadOnly) {
            if (rddList.atomRddName.Length <= 0) {
                VulcanRTFuncs.Functions.SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBUSEAREA", (uint)SubCodes.EDB_USE, "rddList", 2);
                return false;
            }
            return VODBUseArea(lNew, rddList.atomRddName[rddList.uiRddCount - 1], cName, cAlias, lShare, lReadOnly);
        }
        /// <summary>
        /// Resolves the driver name to a type. An unknown name sets EDB_RDDNOTFOUND and returns
        /// false without touching any area.
        /// </summary>
        public static bool VODBUseArea(bool lNew, string rddName, string cName, string cAlias, bool lShare, bool lReadOnly) {
            Type theType = Functions.FindRddType(rddName);
            if (theType == null) {
                Functions.SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBUSEAREA", (uint)SubCodes.EDB_RDDNOTFOUND, "rddName", 3, new __Array(new __Usual[] { (__Usual)rddName }));
                return false;
            }
            return VODBUseArea(lNew, theType, cName, cAlias, lShare, lReadOnly);
        }
        /// <summary>
        /// Opens cName in a workarea through a new instance of rddType and registers it under its
        /// alias. Every failure returns false, and most also set error info.
        /// </summary>
        public static bool VODBUseArea(bool lNew, Type rddType, string cName, string cAlias, bool lShare, bool lReadOnly) {
            bool lOk;
            if (String.IsNullOrEmpty(cName)) {
                VulcanRTFuncs.Functions.SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBUSEAREA", (uint)SubCodes.EDB_USE, "cName", 3);
                return false;
            }
            lOk = true;
            // NetErr is cleared first, so a flag left by an earlier open does not carry over to
            // this one.
            VulcanRTFuncs.Functions.NetErr(false);
            cName = cName.Trim();
            // With no alias given, the file name without its extension is used.
            // "C:\data\customer.dbf" gives "customer", which later becomes "CUSTOMER". An invalid
            // path sets lOk to false but does not stop the code below.
            if (String.IsNullOrEmpty(cAlias)) {
                try {
                    cAlias = Path.GetFileNameWithoutExtension(cName);
                } catch (ArgumentException) {
                    Functions.SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBUSEAREA", (uint)SubCodes.EDB_USE, "cName", 3);
                    lOk = false;
                }
            }
            // With lNew, the first empty area becomes current. A number above MaxWorkareas means
            // no area is free, and false is returned without setting error info.
            if (lNew) {
                uint area = Vulcan.RDD.RDDBase.FindEmptyArea(true);
                if (area > Vulcan.RDD.RDDBase.MaxWorkareas) {
                    lOk = false;
                } else {
                    State.CurrentWorkarea = area;
                }
            }
            if (lOk) {
                // Whatever is open in the target area is closed before the new driver is made. An
                // open without lNew therefore replaces the current table. The alias check comes
                // after this close, so the area's own old alias no longer counts as taken.
                Vulcan.RDD.RDDBase.CloseArea(State.CurrentWorkarea);
                RDDBase oRDD = Functions.CreateRddInstance(rddType);
                if (oRDD == null) {
                    Functions.SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBUSEAREA", (uint)SubCodes.EDB_DRIVERLOAD, "rddType", 3, new __Array(new __Usual[] { new __Usual((object)rddType) }));
                    lOk = false;
                } else {
                    if (!VulcanRTFuncs.Functions.AliasIsFree(cAlias)) {
                        VulcanRTFuncs.Functions.SetErrorInfo("VULCANRTFUNCS.FUNCTIONS:VODBUSEAREA", (uint)SubCodes.EDB_DUPALIAS, "cAlias", 4, new __Array(new __Usual[] { (__Usual)cAlias }));
                        lOk = false;
                    } else {
                        cAlias = cAlias.ToUpperInvariant();
                        DBOPENINFO openInfo = new DBOPENINFO();
                        uint currentWorkarea = State.CurrentWorkarea;
                        // The name is split into a base path and an extension with its dot.
                        // "data\cust.dbf" gives "data\cust" and ".dbf", and a name with no
                        // extension gives an empty extension.
                        openInfo.sName = Path.ChangeExtension(cName, null);
                        openInfo.sExt = Path.GetExtension(cName);
                        openInfo.fShared = lShare;
                        openInfo.fReadOnly = lReadOnly;
                        openInfo.sAlias = cAlias;
                        openInfo.uiArea = currentWorkarea;
                        // The driver is registered in the area before Open is called. On either
                        // failure, the driver is disposed and the slot is cleared so no half-open
                        // area stays behind.
                        lOk = Vulcan.RDD.RDDBase.SetArea(currentWorkarea, cAlias, oRDD);
                        if (lOk) {
                            lOk = oRDD.Open(openInfo);
                        }
                        if (!lOk) {
                            oRDD.Dispose();
                            Vulcan.RDD.RDDBase.SetArea(currentWorkarea, (string)null, (RDDBase)null);
                        }
                    }
                }
            }
            return lOk;
        }
        /// <summary>
        /// True when both class names resolve and the first is the same type as the second or
        /// derives from it. An unknown name gives false.
        /// </summary>
        public static bool IsClassOf(string cName, string cSuperName) {
            Type classType = Functions.__FindClass(cName);
            Type superType = Functions.__FindClass(cSuperName);
            return (((classType != null) && (superType != null)) && ((classType == superType) || classType.IsSubclassOf(superType)));
        }
        public static uint AtCLine2(string cSearch, string cTarget) {
            return Functions.AtCLine(cSearch, cTarget);
        }
        public static Codeblock FieldBlockSym(__Symbol sFieldName) {
            return FieldBlock((string)sFieldName);
        }
        /// <summary>
        /// Tests whether field n (1-based) holds only spaces (0x20) in the raw record buffer. When
        /// an area is in use and EmptyRecord reports true, the field counts as empty at once.
        /// </summary>
        public static bool EmptyField(int n) {
            bool lEmpty = false;
            if (Used()) {
                lEmpty = EmptyRecord();
            }
            if (!lEmpty) {
                byte[] buffer = VODBRecordGet();
                __Array sc = DBStruct();
                // The field's offset is 1 plus the lengths in column 3 of DBStruct for every
                // earlier field, so byte 0 of the buffer is skipped. With fields of length 10 and
                // 5 and n = 2, pos is 11 and nEnd is 15.
                uint pos = 1;
                for (uint i = 1; i <= (uint)(n - 1); i++) {
                    pos += (uint)sc.__GetElement(new int[] { (int)i - 1, 2 });
                }
                uint nEnd = pos + (uint)sc.__GetElement(new int[] { n - 1, 2 }) - 1;
                lEmpty = true;
                for (uint j = pos; j <= nEnd; j++) {
                    if (buffer[j] != 0x20) {
                        lEmpty = false;
                        break;
                    }
                }
            }
            return lEmpty;
        }
        /// <summary>
        /// Builds a get/set block for a field in a given area. The area and field position are
        /// written into the macro source, so the block stays bound to them. Called with NIL it
        /// reads the field, and with any other value it writes that value. An empty name, or one
        /// that FieldPos reports as 0, gives null.
        /// </summary>
        public static Codeblock FieldWBlock(string cFieldName, uint dwArea) {
            Codeblock cbField = null;
            bool lFound;
            uint nPos = 0;
            if (String.IsNullOrEmpty(cFieldName)) {
                lFound = false;
            } else {
                nPos = FieldPos((string)cFieldName, dwArea);
                lFound = nPos != 0;
            }
            if (lFound) {
                cbField = VulcanRTFuncs.Functions.MCompile($"{{|SetVal| IIF( SetVal == NIL, __FieldGetWaNum({dwArea},{nPos.ToString()}), __FieldSetWaNum({dwArea},{nPos.ToString()},SetVal) ) }}");
            }
            return cbField;
        }
        public static uint FSize() {
            return (uint)FileSearch.FSize();
        }
        /// <summary>
        /// Parses the leading number in str. Empty input gives 0, "+INF" and "-INF" in any case
        /// give infinities, and text the pattern cannot match, such as "abc", gives 0.
        /// </summary>
        public static __Usual Val(string str) {
            __Usual uValue;
            if (String.IsNullOrEmpty(str)) {
                return 0;
            }
            if (String.Compare(str, "+INF", StringComparison.OrdinalIgnoreCase) == 0) {
                return (__Usual)Double.PositiveInfinity;
            }
            if (String.Compare(str, "-INF", StringComparison.OrdinalIgnoreCase) == 0) {
                return (__Usual)Double.NegativeInfinity;
            }
            // The pattern is built once and cached in _ValRegex, so it uses the decimal separator
            // in effect on the first call. If that separator is not '.', both it and '.' are
            // accepted.
            if (_ValRegex == null) {
                String fmt = "";
                String rxNum = "";
                fmt = ((char)SetDecimalSep()).ToString();
                if (fmt != ".") {
                    fmt = String.Format("[{0}{1}]", Regex.Escape(fmt), Regex.Escape("."));
                } else {
                    fmt = Regex.Escape(".");
                }
                // The alternatives are tried in order: hex with 0x and up to 8 digits, binary with
                // 0b and up to 32 digits, decimal with a separator, then plain integer. Leading
                // blanks are allowed, and trailing text is ignored, so "12abc" gives 12.
                rxNum = "^\\s*(?:(?<hex>0x[0-9a-f]{1,8})|(0b(?<bin>[01]{1,32}))|(?<dec>[-+]?(?:\\d+"
                 + fmt + "\\d*|"
                 + fmt + "\\d+)(?:e[-+]?\\d+)?)|((?<int>[-+]?[0-9]+)(?:e[-+]?\\d)?))";
                _ValRegex = new Regex(rxNum, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            }
            Match match = _ValRegex.Match(str);
            if (match.Success) {
                if (match.Groups["int"].Success) {
                    str = match.Groups["int"].Value;
                    try {
                        // An integer too large for int, such as "3000000000", raises
                        // OverflowException and is returned as a float with 0 decimals.
                        uValue = (__Usual)Convert.ToInt32(str);
                    } catch (OverflowException) {
                        uValue = (__Usual)new __VOFloat(double.Parse(str), 0);
                    }
                } else if (match.Groups["dec"].Success) {
                    uint sep = SetDecimalSep();
                    str = match.Groups[0].Value;
                    // A '.' in the input is changed to the active separator before parsing. The
                    // digits after the separator give the decimal count: "12.345" gives 6 - 2 - 1
                    // = 3. If the separator is not found, SetDecimal() is used instead.
                    if (sep != 46 && str.IndexOf('.') > -1)
                        str = str.Replace('.', (char)sep);
                    int decPos = str.Length - str.IndexOf((char)sep) - 1;
                    if (decPos < 0 || decPos >= str.Length)
                        decPos = (int)SetDecimal();
                    uValue = (__Usual)new __VOFloat(double.Parse(str), decPos);
                } else if (match.Groups["hex"].Success) {
                    str = match.Groups[0].Value;
                    // Convert.ToUInt32 with base 16 accepts the 0x prefix, so "0x1F" gives 31. In
                    // the same way, the binary branch turns "0b101" into 5.
                    uValue = (__Usual)Convert.ToUInt32(str, 16);
                } else { //bin
                    str = match.Groups["bin"].Value;
                    uValue = (__Usual)Convert.ToUInt32(str, 2);
                }
            } else {
                uValue = 0;
            }
            return uValue;
        }
        /// <summary>
        /// Creates a table whose structure comes from another table's records, or from a default
        /// four-field layout when no structure file is given. It returns whether an area is in use
        /// afterwards.
        /// </summary>
        [ClipperCallingConvention(new string[] { "cFile1", "cFile2", "cDriver", "lNew", "cAlias" })]
        public static bool _DBCreate(params __Usual[] a) {
            __Usual cFile = default, cStructFile = default, cDriver = default, lNew = default, cAlias = default;
            if ((a != null) && (a.Length > 0)) {
                cFile = a[0];
                if (a.Length > 1) {
                    cStructFile = a[1];
                    if (a.Length > 2) {
                        cDriver = a[2];
                        if (a.Length > 3) {
                            lNew = a[3];
                            if (a.Length > 4) {
                                cAlias = a[4];
                            }
                        }
                    }
                }
            }
            __Usual uError;
            uint nRecords;
            uint nRow;
            __Usual uOldErrorBlock;
            __Array sArray;
            // lNew defaults to false. In that case a table open in the current area is closed
            // first, and the new table takes its place.
            VulcanRTFuncs.Functions.Default(ref lNew, false);
            if (Used() && !((bool)lNew)) {
                DBCloseArea();
            }
            // A break block is installed for the duration so that errors raised inside the
            // sequence reach the catch below. The previous block is kept in uOldErrorBlock, is called with
            // the error, and is restored afterwards.
            uOldErrorBlock = (__Usual)VulcanRTFuncs.Functions.__ErrorBlockNoWarning(new Codeblocks.BreakBlock());
            try {
                CompilerServices.EnterBeginSequence();
                try {
                    if (VulcanRTFuncs.Functions.Empty(cStructFile)) {
                        // With no structure file, the table is created with the four columns
                        // FIELD_NAME, FIELD_TYPE, FIELD_LEN and FIELD_DEC.
                        VulcanRTFuncs.Functions.DBCreate(cFile, (__Usual)new __Array(new __Usual[] { (__Usual)new __Array(new __Usual[] { (__Usual)"FIELD_NAME", (__Usual)"C", (__Usual)10, (__Usual)0 }), (__Usual)new __Array(new __Usual[] { (__Usual)"FIELD_TYPE", (__Usual)"C", (__Usual)1, (__Usual)0 }), (__Usual)new __Array(new __Usual[] { (__Usual)"FIELD_LEN", (__Usual)"N", (__Usual)3, (__Usual)0 }), (__Usual)new __Array(new __Usual[] { (__Usual)"FIELD_DEC", (__Usual)"N", (__Usual)3, (__Usual)0 }) }), cDriver, (__Usual)false, cAlias);
                    } else {
                        // Each record of the structure file becomes one row of name, type, length
                        // and decimals. Name and type are trimmed, and the file is closed once it
                        // has been read.
                        VulcanRTFuncs.Functions.DBUseArea(new __Usual[] { lNew, cDriver, cStructFile });
                        sArray = new __Array(new __Usual[0]);
                        nRecords = VulcanRTFuncs.Functions.LastRec();
                        VulcanRTFuncs.Functions.VODBGoTop();
                        while (VulcanRTFuncs.Functions.EOF() == false) {
                            __Array element = new __Array(new __Usual[0]);
                            VulcanRTFuncs.Functions.AAdd(element, (__Usual)VulcanRTFuncs.Functions.AllTrim((string)VulcanRTFuncs.Functions.__FieldGet("field_name")));
                            VulcanRTFuncs.Functions.AAdd(element, (__Usual)VulcanRTFuncs.Functions.AllTrim((string)VulcanRTFuncs.Functions.__FieldGet("field_type")));
                            VulcanRTFuncs.Functions.AAdd(element, VulcanRTFuncs.Functions.__FieldGet("field_len"));
                            VulcanRTFuncs.Functions.AAdd(element, VulcanRTFuncs.Functions.__FieldGet("field_dec"));
                            VulcanRTFuncs.Functions.AAdd(sArray, (__Usual)element);
                            VulcanRTFuncs.Functions.DBSkip(new __Usual[] { 1, false });
                        }
                        VulcanRTFuncs.Functions.VODBCloseArea();
                        if ((bool)lNew) {
                            VulcanRTFuncs.Functions.VODBSetSelect(0);
                        }
                        // For "C" fields with non-zero decimals, the length becomes length +
                        // decimals * 256. FIELD_LEN 44 with FIELD_DEC 1 gives 300. The loop covers
                        // LastRec() rows, counted before the scan.
                        for (nRow = 1; nRow <= nRecords; nRow++) {
                            if ((sArray.__GetElement(new int[] { (int)nRow - 1, 1 }) == (__Usual)"C") && (sArray.__GetElement(new int[] { (int)nRow - 1, 3 }) != (__Usual)0)) {
                                sArray.__SetElement(sArray.__GetElement(new int[] { (int)nRow - 1, 2 }) + (sArray.__GetElement(new int[] { (int)nRow - 1, 3 }) * (__Usual)0x100), new int[] { (int)nRow - 1, 2 });
                            }
                        }
                        VulcanRTFuncs.Functions.DBCreate(cFile, (__Usual)sArray, cDriver, lNew, cAlias);
                    }
                } finally {
                    CompilerServices.ExitBeginSequence();
                }
            } catch (Exception exception) {
                // The caught exception is unwrapped from RuntimeWrappedException or
                // VulcanWrappedException. Any other non-Error exception is wrapped into an Error,
                // so the cast to Error below has an Error to work on.
                object oException = exception;
                if (oException is RuntimeWrappedException) {
                    oException = ((RuntimeWrappedException)exception).WrappedException;
                }
                if (oException is VulcanWrappedException) {
                    oException = ((VulcanWrappedException)oException).value;
                } else if ((!(oException is Error)) && (oException is Exception)) {
                    oException = Error._WrapRawException((Exception)oException);
                }
                uError = new __Usual(oException);
                // An area left open by the failed sequence is closed before the error is handed to
                // the previous block with _DBCREATE as the function symbol.
                if (VulcanRTFuncs.Functions.Used()) {
                    VulcanRTFuncs.Functions.VODBCloseArea();
                }
                ((Error)__Usual.ToObject(uError)).FuncSym = new __Symbol("_DBCREATE");
                VulcanRTFuncs.Functions.Eval(uOldErrorBlock, new __Usual[] { uError });
            }
            VulcanRTFuncs.Functions.__ErrorBlockNoWarning((Codeblock)uOldErrorBlock);
            return VulcanRTFuncs.Functions.Used();
        }
        [Obsolete("'StrEvaluate()' is not supported", true)]
        public static string StrEvaluate(string s) {
            return s;
        }
        #endregion
    }
}
