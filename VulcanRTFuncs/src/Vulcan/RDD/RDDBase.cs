using System;
using Vulcan.Runtime;

#pragma warning disable 1591
namespace Vulcan.RDD
{
    /// <summary>
    /// Base class of the database drivers, and the table of work areas. Areas are numbered from 1
    /// to MaxWorkareas and are shared by all threads; the selected area (State.CurrentWorkarea)
    /// is kept per thread. Aliases are compared without regard to case.
    /// The instance members do nothing and return false here: a driver overrides those it
    /// supports. Field positions passed to a driver are 0-based.
    /// </summary>
    public abstract class RDDBase : IDisposable
    {
        private const uint AreaCount = 1024;
        // Slot 0 is never used, so an area number indexes the arrays directly.
        private static readonly RDDBase[] areas = new RDDBase[AreaCount + 1];
        private static readonly string[] aliases = new string[AreaCount + 1];
        private static readonly object tableLock = new object();

        protected RDDBase()
        {
        }

        #region Work-area table
        /// <summary>The highest area number.</summary>
        public static uint MaxWorkareas
        {
            get { return AreaCount; }
        }

        /// <summary>The driver in the selected area, or null when that area is empty.</summary>
        public static RDDBase CurrentWorkarea
        {
            get { return GetArea(State.CurrentWorkarea); }
        }

        /// <summary>The driver in an area; null for an empty area, for 0 and above MaxWorkareas.</summary>
        public static RDDBase GetArea(uint nArea)
        {
            if (nArea == 0 || nArea > AreaCount)
            {
                return null;
            }
            lock (tableLock)
            {
                return areas[nArea];
            }
        }

        /// <summary>The alias of an area; "" for an empty area or an area out of range.</summary>
        public static string GetAlias(uint nArea)
        {
            if (nArea == 0 || nArea > AreaCount)
            {
                return "";
            }
            lock (tableLock)
            {
                return aliases[nArea] ?? "";
            }
        }

        /// <summary>The area holding an alias, or 0 when no area has it.</summary>
        public static uint FindAlias(string cAlias)
        {
            if (String.IsNullOrEmpty(cAlias))
            {
                return 0;
            }
            lock (tableLock)
            {
                for (uint n = 1; n <= AreaCount; n++)
                {
                    if (areas[n] != null && String.Equals(aliases[n], cAlias, StringComparison.OrdinalIgnoreCase))
                    {
                        return n;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// A free area: the lowest one when lFromStart is true, else the highest one.
        /// MaxWorkareas + 1 when every area is in use.
        /// </summary>
        public static uint FindEmptyArea(bool lFromStart)
        {
            lock (tableLock)
            {
                if (lFromStart)
                {
                    for (uint n = 1; n <= AreaCount; n++)
                    {
                        if (areas[n] == null)
                        {
                            return n;
                        }
                    }
                }
                else
                {
                    for (uint n = AreaCount; n >= 1; n--)
                    {
                        if (areas[n] == null)
                        {
                            return n;
                        }
                    }
                }
            }
            return AreaCount + 1;
        }

        /// <summary>
        /// Puts a driver into an area under an alias; (nArea, null, null) empties the slot without
        /// closing anything. False for 0 and above MaxWorkareas.
        /// </summary>
        public static bool SetArea(uint nArea, string cAlias, RDDBase oRDD)
        {
            if (nArea == 0 || nArea > AreaCount)
            {
                return false;
            }
            lock (tableLock)
            {
                areas[nArea] = oRDD;
                aliases[nArea] = oRDD == null ? null : cAlias;
            }
            return true;
        }

        /// <summary>
        /// Closes and disposes the driver in an area and empties the slot. Returns the driver's
        /// Close result, or false when the area was empty.
        /// </summary>
        public static bool CloseArea(uint nArea)
        {
            RDDBase oRDD = GetArea(nArea);
            if (oRDD == null)
            {
                return false;
            }
            bool lOk;
            try
            {
                lock (oRDD)
                {
                    lOk = oRDD.Close();
                    oRDD.Dispose();
                }
            }
            finally
            {
                lock (tableLock)
                {
                    if (areas[nArea] == oRDD)
                    {
                        areas[nArea] = null;
                        aliases[nArea] = null;
                    }
                }
            }
            return lOk;
        }

        /// <summary>Closes every area; false when one of the drivers failed to close.</summary>
        public static bool CloseAll()
        {
            bool lOk = true;
            for (uint n = 1; n <= AreaCount; n++)
            {
                if (GetArea(n) != null && !CloseArea(n))
                {
                    lOk = false;
                }
            }
            return lOk;
        }
        #endregion

        #region Open, create, close
        /// <summary>Opens an existing table.</summary>
        public virtual bool Open(DBOPENINFO info) { return false; }
        /// <summary>Creates the table from the fields given to CreateFields, then opens it.</summary>
        public virtual bool Create(DBOPENINFO info) { return false; }
        public virtual bool CreateFields(DBFFIELD[] aFields) { return false; }
        /// <summary>Closes the table; called by CloseArea before Dispose.</summary>
        public virtual bool Close() { return false; }
        public virtual void Dispose() { }
        /// <summary>The driver's name.</summary>
        public virtual bool SysName(ref string cName) { return false; }
        #endregion

        #region Information
        /// <summary>Table information; oValue carries a new value (or an object[] of arguments) in and the result out.</summary>
        public virtual bool Info(DBInfo nOrdinal, ref object oValue) { return false; }
        public virtual bool FieldInfo(uint nFieldPos, DBFieldInfo nOrdinal, ref object oValue) { return false; }
        /// <summary>The 1-based position of a field, 0 when there is none of that name.</summary>
        public virtual bool FieldIndex(string cFieldName, ref uint nPos) { return false; }
        /// <summary>Record information; oRecId 0 means the current record, a null oValue reads.</summary>
        public virtual bool RecInfo(object oRecId, DBRecordInfo nOrdinal, ref object oValue) { return false; }
        /// <summary>BLOB field information; nPos is 1-based.</summary>
        public virtual bool BlobInfo(uint nOrdinal, uint nPos, ref object oValue) { return false; }
        #endregion

        #region Fields and records
        /// <summary>Reads a field: numerics as DBFloat, dates as DateTime.</summary>
        public virtual bool GetValue(uint nFieldPos, ref object oValue) { return false; }
        /// <summary>Writes a field; a failure fills State.ErrInfo.</summary>
        public virtual bool PutValue(uint nFieldPos, object oValue) { return false; }
        public virtual bool GetValueFile(uint nFieldPos, string cFile) { return false; }
        public virtual bool PutValueFile(uint nFieldPos, string cFile) { return false; }
        /// <summary>The raw record buffer; byte 0 is the deletion flag.</summary>
        public virtual bool GetRec(ref byte[] aRecord) { return false; }
        public virtual bool PutRec(byte[] aRecord) { return false; }
        public virtual bool Append(bool lReleaseLocks) { return false; }
        public virtual bool DeleteRecord() { return false; }
        public virtual bool Recall() { return false; }
        public virtual bool Pack() { return false; }
        public virtual bool Zap() { return false; }
        public virtual bool Flush() { return false; }
        #endregion

        #region Navigation and status
        public virtual bool GoTop() { return false; }
        public virtual bool GoBottom() { return false; }
        public virtual bool Skip(int nRecords) { return false; }
        public virtual bool GoTo(uint nRecno) { return false; }
        public virtual bool GoToId(object oRecId) { return false; }
        public virtual bool Bof(ref bool lBof) { return false; }
        public virtual bool Eof(ref bool lEof) { return false; }
        public virtual bool Found(ref bool lFound) { return false; }
        public virtual bool SetFound(bool lFound) { return false; }
        public virtual bool Deleted(ref bool lDeleted) { return false; }
        public virtual bool Recno(ref object oRecno) { return false; }
        public virtual bool Reccount(ref uint nCount) { return false; }
        public virtual bool Seek(DBSEEKINFO info) { return false; }
        #endregion

        #region Locks
        /// <summary>The result goes into info.fResult.</summary>
        public virtual bool Lock(ref DBLOCKINFO info) { return false; }
        /// <summary>Releases the lock of one record; null or 0 releases every lock of the area.</summary>
        public virtual bool Unlock(object oRecId) { return false; }
        #endregion

        #region Filter, scope, evaluation
        public virtual bool SetFilter(DBFILTERINFO info) { return false; }
        public virtual bool ClearFilter() { return false; }
        public virtual bool FilterText(ref string cFilter) { return false; }
        /// <summary>Sets the FOR/WHILE/NEXT/REST scope; hScope is an opaque handle for SkipScope.</summary>
        public virtual bool SetScope(DBSCOPEINFO info, ref IntPtr hScope) { return false; }
        /// <summary>Fills info with the current scope.</summary>
        public virtual bool GetScope(DBSCOPEINFO info) { return false; }
        public virtual bool ClearScope(IntPtr hScope) { return false; }
        /// <summary>Moves to the next record that matches the scope.</summary>
        public virtual bool SkipScope(IntPtr hScope, int nRecords) { return false; }
        public virtual bool DbEval(DBEVALINFO info) { return false; }
        #endregion

        #region Orders
        public virtual bool OrderCreate(DBORDERCREATEINFO info) { return false; }
        public virtual bool OrderCondition(DBORDERCONDINFO info) { return false; }
        public virtual bool OrderListAdd(DBORDERINFO info, string cBagName) { return false; }
        public virtual bool OrderListDelete(DBORDERINFO info) { return false; }
        /// <summary>Closes an order and removes it from its bag.</summary>
        public virtual bool OrderDestroy(DBORDERINFO info) { return false; }
        /// <summary>Sets the controlling order; the previous order's name goes into info.itmResult.</summary>
        public virtual bool OrderListFocus(DBORDERINFO info) { return false; }
        public virtual bool OrderListRebuild() { return false; }
        /// <summary>Order information in and out through info.itmResult.</summary>
        public virtual bool OrderInfo(DBOrderInfo nOrdinal, DBORDERINFO info) { return false; }
        #endregion

        #region Relations
        public virtual bool SetRel(DBRELINFO info) { return false; }
        public virtual bool ClearRel() { return false; }
        /// <summary>The area of a relation's child; nRelation is 0-based.</summary>
        public virtual bool RelArea(uint nRelation, ref uint nArea) { return false; }
        public virtual bool RelText(uint nRelation, ref string cKey) { return false; }
        #endregion

        #region Copying
        /// <summary>Appends the current record into info.lpaDest.</summary>
        public virtual bool TransRec(DBTRANSINFO info) { return false; }
        /// <summary>Writes the records of the scope, sorted, into info.dbtri.lpaDest.</summary>
        public virtual bool Sort(DBSORTINFO info) { return false; }
        #endregion
    }
}
#pragma warning restore 1591
