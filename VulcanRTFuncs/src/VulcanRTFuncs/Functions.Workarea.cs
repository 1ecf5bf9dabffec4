using System;
using System.Collections.Generic;
using System.Diagnostics;
using Vulcan;
using Vulcan.Internal;
using Vulcan.RDD;
using Vulcan.Runtime;

#pragma warning disable 1591

namespace VulcanRTFuncs
{
    /// <summary>
    /// Work-area functions that sit on top of the VODB* functions and the RDDBase of the current
    /// area.
    /// </summary>
    public sealed partial class Functions
    {
        /// <summary>Alias of the current work area; "" when no table is open there.</summary>
        public static string Alias0()
        {
            string cRet = "";
            uint nArea = State.CurrentWorkarea;
            if (RDDBase.GetArea(nArea) != null)
            {
                cRet = RDDBase.GetAlias(nArea);
            }
            return cRet;
        }

        /// <summary>End of file of the current work area.</summary>
        public static bool EOF()
        {
            return VODBEof();
        }

        /// <summary>Name of the driver of the current work area.</summary>
        public static string RDDName()
        {
            return VODBRDDName();
        }

        /// <summary>
        /// Sets the conditions for the next order created in the current work area. The arguments
        /// follow the order DBClearOrderCondition passes them in.
        /// </summary>
        [ClipperCallingConvention(new string[] { "cFor", "uCobFor", "lAll", "uCobWhile", "uCobEval", "nStep", "nStart", "nNext", "nRecno", "lRest", "lDescend" })]
        public static bool OrdCondSet(params __Usual[] a)
        {
            __Usual[] args = new __Usual[11];
            // Arguments that were not passed stay NIL.
            if (a != null)
            {
                for (int i = 0; i < a.Length && i < args.Length; i++)
                {
                    args[i] = a[i];
                }
            }
            DBORDERCONDINFO ordCondInfo = new DBORDERCONDINFO();
            if (IsString(args[0]))
            {
                ordCondInfo.abFor = (string)args[0];
            }
            ordCondInfo.itmCobFor = AsCodeblock(args[1]);
            ordCondInfo.fAll = IsLogic(args[2]) && (bool)args[2];
            ordCondInfo.itmCobWhile = AsCodeblock(args[3]);
            ordCondInfo.itmCobEval = AsCodeblock(args[4]);
            ordCondInfo.lStep = IsNumeric(args[5]) ? (int)args[5] : 0;
            ordCondInfo.itmStartRecID = IsNil(args[6]) ? null : __Usual.ToObject(args[6]);
            ordCondInfo.lNextCount = IsNumeric(args[7]) ? (int)args[7] : 0;
            ordCondInfo.itmRecID = IsNil(args[8]) ? null : __Usual.ToObject(args[8]);
            ordCondInfo.fRest = IsLogic(args[9]) && (bool)args[9];
            ordCondInfo.fDescending = IsLogic(args[10]) && (bool)args[10];
            bool lRet = VODBOrdCondSet(ordCondInfo);
            if (!lRet)
            {
                lRet = (bool)DoError("ORDCONDSET");
            }
            return lRet;
        }

        /// <summary>
        /// Reads or sets the top (nScope 0) or bottom (nScope 1) scope of the controlling order.
        /// The scope value before the call is returned. A NIL value passed as second argument
        /// clears that scope.
        /// </summary>
        [ClipperCallingConvention(new string[] { "nScope", "uValue" })]
        public static __Usual OrdScope(params __Usual[] a)
        {
            __Usual nScope = __Usual._NIL;
            __Usual uValue = __Usual._NIL;
            bool lSet = false;
            if (a != null && a.Length > 0)
            {
                nScope = a[0];
                if (a.Length > 1)
                {
                    uValue = a[1];
                    lSet = true;
                }
            }
            // SCOPETOP and SCOPEBOTTOM read and set the scopes; SCOPETOPCLEAR and
            // SCOPEBOTTOMCLEAR, 2 higher, clear them.
            uint nOrdinal = (IsNumeric(nScope) && (int)nScope == 1) ? (uint)Vulcan.RDD.DBOrderInfo.SCOPEBOTTOM : (uint)Vulcan.RDD.DBOrderInfo.SCOPETOP;
            __Usual uRet = __Usual._NIL;
            VODBOrderInfo(nOrdinal, "", __Usual._NIL, ref uRet);
            if (lSet)
            {
                __Usual uNew = uValue;
                if (IsNil(uValue))
                {
                    VODBOrderInfo(nOrdinal + 2u, "", __Usual._NIL, ref uNew);
                }
                else
                {
                    VODBOrderInfo(nOrdinal, "", __Usual._NIL, ref uNew);
                }
            }
            return uRet;
        }

        /// <summary>
        /// Continues the last LOCATE: moves to the next record that matches the scope that
        /// VODBLocate or VODBSetLocate left on the current work area.
        /// </summary>
        public static bool VODBContinue()
        {
            bool lRes = false;
            RDDBase oRdd = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBCONTINUE");
            if (oRdd != null)
            {
                lock (oRdd)
                {
                    lRes = oRdd.SkipScope(IntPtr.Zero, 1);
                }
            }
            return lRes;
        }

        /// <summary>
        /// Removes an order from the current work area and from its bag. The driver is asked
        /// through OrderDestroy, given the order and its bag.
        /// </summary>
        public static bool VODBOrdDestroy(string cOrdBag, __Usual uOrder)
        {
            bool lRet = false;
            RDDBase oRdd = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBORDDESTROY");
            if (oRdd != null)
            {
                DBORDERINFO orderInfo = new DBORDERINFO();
                if (!string.IsNullOrEmpty(cOrdBag))
                {
                    orderInfo.sBagName = cOrdBag;
                }
                orderInfo.itmOrder = __Usual.ToObject(uOrder);
                lock (oRdd)
                {
                    lRet = oRdd.OrderDestroy(orderInfo);
                }
            }
            return lRet;
        }

        /// <summary>
        /// Locks a record of the current work area. Without a record, all locks are released and
        /// the current record is locked; a given record is added to the locks already held.
        /// </summary>
        public static bool VODBRLock(__Usual uRecord)
        {
            bool lRet = false;
            RDDBase oRdd = CurrentWorkareaOrFail("VULCANRTFUNCS.FUNCTIONS:VODBRLOCK");
            if (oRdd != null)
            {
                lock (oRdd)
                {
                    DBLOCKINFO dbli = default;
                    dbli.fResult = false;
                    dbli.itmRecID = __Usual.ToObject(uRecord);
                    dbli.uiMethod = IsNil(uRecord) ? DBLOCKINFO.LockMethod.Exclusive : DBLOCKINFO.LockMethod.Multiple;
                    oRdd.Lock(ref dbli);
                    lRet = dbli.fResult;
                }
            }
            return lRet;
        }

        /// <summary>
        /// Copies the records of the current work area that fall into the scope into area nTo,
        /// field by field through VODBTransRec. VODBEval runs the loop over the scope.
        /// </summary>
        public static bool VODBTrans(uint nTo, _FIELDNAMES fldNames, __Usual uCobFor, __Usual uCobWhile, __Usual nNext, __Usual nRecNo, bool lRest)
        {
            TransRecBlock oBlock = new TransRecBlock(nTo, fldNames);
            bool lRet = VODBEval((Codeblock)oBlock, uCobFor, uCobWhile, nNext, nRecNo, lRest);
            // A failed transfer of any record makes the whole call fail.
            return lRet && oBlock.lOk;
        }

        /// <summary>The block VODBTrans evaluates on every record of the scope.</summary>
        private sealed class TransRecBlock : Codeblock
        {
            private readonly uint nDest;
            private readonly _FIELDNAMES fldNames;
            internal bool lOk = true;

            internal TransRecBlock(uint nDest, _FIELDNAMES fldNames) : base(0)
            {
                this.nDest = nDest;
                this.fldNames = fldNames;
            }

            public override __Usual Eval(params __Usual[] args)
            {
                bool lRec = VODBTransRec(nDest, fldNames);
                if (!lRec)
                {
                    lOk = false;
                }
                return lRec;
            }
        }

        /// <summary>
        /// The block held by a usual: a codeblock as it is, a string compiled as the body of a
        /// block without parameters; null for anything else.
        /// </summary>
        internal static ICodeblock ConvertToCodeBlock(__Usual uBlock)
        {
            ICodeblock oBlock = null;
            if (uBlock.IsCodeBlock)
            {
                oBlock = (Codeblock)uBlock;
            }
            else if (uBlock.IsString)
            {
                oBlock = MCompile("{||" + (string)uBlock + "}");
            }
            return oBlock;
        }

        /// <summary>
        /// Evaluates a filter block once on the current record of oRdd (the current work area)
        /// before it is installed. It passes when it runs without error and gives a logical value.
        /// </summary>
        internal static bool TestCompileFilter(RDDBase oRdd, Codeblock uCobFilter)
        {
            bool lOk = false;
            if (uCobFilter != null)
            {
                try
                {
                    lOk = uCobFilter.Eval().IsLogic;
                }
                catch (Exception)
                {
                    lOk = false;
                }
            }
            return lOk;
        }

        /// <summary>
        /// Target structure of DBJoin and the join list that fills it. Names without an alias, or
        /// with another alias than cAlias, are fields of the current area; "cAlias->NAME" is a
        /// field of the area cAlias. Without names, all fields of the current area are taken.
        /// Names that are not found are dropped. Row n of the result is filled from entry n of
        /// the join list.
        /// </summary>
        public static __Array __TargetFields(string cAlias, __Array aNames, ref _JOINLIST pJoinList)
        {
            __Array aStruct = new __Array(new __Usual[0]);
            List<uint> aAreas = new List<uint>();
            List<uint> aPos = new List<uint>();
            uint nCurArea = VODBGetSelect();
            uint nAliasArea = Select(cAlias);
            __Array aCurStru = DBStruct();
            VODBSetSelect((int)nAliasArea);
            __Array aAliasStru = DBStruct();
            VODBSetSelect((int)nCurArea);
            string cAliasUpper = cAlias.Trim().ToUpperInvariant();
            if (Empty((__Usual)aNames))
            {
                aNames = new __Array(new __Usual[0]);
                for (int i = 1; i <= aCurStru.Count; i++)
                {
                    AAdd(aNames, aCurStru.__GetElement(new int[] { i - 1, 0 }));
                }
            }
            uint nCount = Len(aNames);
            for (uint i = 1; i <= nCount; i++)
            {
                string cName = AllTrim((string)aNames.__GetElement((int)i - 1));
                uint nArea = nCurArea;
                __Array aStru = aCurStru;
                int nArrow = cName.IndexOf("->");
                if (nArrow >= 0)
                {
                    if (cName.Substring(0, nArrow).Trim().ToUpperInvariant() == cAliasUpper)
                    {
                        nArea = nAliasArea;
                        aStru = aAliasStru;
                    }
                    cName = ExtractMemberName(cName);
                }
                uint nPos = FieldPos(cName, nArea);
                if (nPos != 0)
                {
                    AAdd(aStruct, aStru.__GetElement((int)nPos - 1));
                    aAreas.Add(nArea);
                    aPos.Add(nPos - 1);
                }
            }
            pJoinList = new _JOINLIST(aAreas.Count);
            for (int i = 0; i < aAreas.Count; i++)
            {
                pJoinList.jfldInfo[i] = new _JOINFIELD();
                pJoinList.jfldInfo[i].uiSrcSel = aAreas[i];
                pJoinList.jfldInfo[i].uiSrcPos = aPos[i];
            }
            return aStruct;
        }

        /// <summary>
        /// Writes value into field fieldpos of the current work area; FieldBlock's setter calls it
        /// by name. The value is returned whether or not the write succeeded.
        /// </summary>
        [DebuggerStepThrough]
        public static __Usual __FieldSetNum(uint fieldpos, __Usual value)
        {
            return __FieldSetWaNum(State.CurrentWorkarea, fieldpos, value);
        }
    }
}
