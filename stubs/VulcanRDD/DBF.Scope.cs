// Stand-in for the scope part of the runtime's DBF drivers (see DBF.cs): FOR, WHILE, NEXT, a single
// record and REST, as LOCATE, CONTINUE, DbEval and the copy commands use them.

using System;

namespace Vulcan.RDD
{
    public partial class DBF
    {
        private DBSCOPEINFO scope = new DBSCOPEINFO();
        // True until the first SkipScope after SetScope: that one starts at the scope's first record.
        private bool scopeFresh;

        public override bool SetScope(DBSCOPEINFO info, ref IntPtr hScope)
        {
            scope = new DBSCOPEINFO { itmCobFor = info.itmCobFor, itmCobWhile = info.itmCobWhile, lNext = info.lNext, itmRecID = info.itmRecID, fRest = info.fRest, fLast = info.fLast };
            scopeFresh = true;
            return true;
        }

        public override bool GetScope(DBSCOPEINFO info)
        {
            info.itmCobFor = scope.itmCobFor;
            info.itmCobWhile = scope.itmCobWhile;
            info.lNext = scope.lNext;
            info.itmRecID = scope.itmRecID;
            info.fRest = scope.fRest;
            info.fLast = scope.fLast;
            return true;
        }

        public override bool ClearScope(IntPtr hScope)
        {
            scope = new DBSCOPEINFO();
            scopeFresh = false;
            return true;
        }

        /// <summary>
        /// Moves to the next record that matches the FOR condition of the scope (LOCATE and
        /// CONTINUE): Found tells whether there was one; else the area is at EOF or where the
        /// WHILE condition or the NEXT count ended.
        /// </summary>
        public override bool SkipScope(IntPtr hScope, int nRecords)
        {
            bool lStart = scopeFresh;
            scopeFresh = false;
            if (lStart)
            {
                ScopeStart(scope);
            }
            else if (!eof)
            {
                Skip(1);
            }
            // The action stops the walk on the first record that matches.
            found = !WalkScope(scope, scope.lNext, () => false);
            return true;
        }

        /// <summary>Goes to the first record of a scope: the record given, the current one for REST and NEXT, else the top.</summary>
        private void ScopeStart(DBSCOPEINFO info)
        {
            if (info.itmRecID != null)
            {
                GoToId(info.itmRecID);
            }
            else if (!info.fRest && info.lNext <= 0)
            {
                GoTop();
            }
        }

        /// <summary>
        /// From the current record on, at most nLimit records (0: no limit) while the WHILE
        /// condition holds, runs an action on each record that matches the FOR condition. False
        /// when an action fails; the area then stays on that record.
        /// </summary>
        private bool WalkScope(DBSCOPEINFO info, int nLimit, Func<bool> action)
        {
            for (int nCount = 0; !eof && (nLimit <= 0 || nCount < nLimit); nCount++)
            {
                if (info.itmCobWhile != null && !IsTrue(Eval(info.itmCobWhile)))
                {
                    break;
                }
                if ((info.itmCobFor == null || IsTrue(Eval(info.itmCobFor))) && !action())
                {
                    return false;
                }
                Skip(1);
            }
            return true;
        }

        /// <summary>Runs an action on every record of a scope that matches its FOR condition; false when an action fails.</summary>
        protected bool EachInScope(DBSCOPEINFO info, Func<bool> action)
        {
            ScopeStart(info);
            return WalkScope(info, info.itmRecID != null ? 1 : info.lNext, action);
        }

        public override bool DbEval(DBEVALINFO info)
        {
            return EachInScope(info.dbsci, () => { Eval(info.itmBlock); return true; });
        }
    }
}
