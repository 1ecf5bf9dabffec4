// Stand-in for the order part of the runtime's DBF drivers (see DBF.cs).

namespace Vulcan.RDD
{
    public partial class DBF
    {
        /// <summary>
        /// The record after (nDir 1) or before (nDir -1) record n in the controlling order; from
        /// record 0, the first or the last. 0 when there is none.
        /// </summary>
        protected uint Next(uint n, int nDir)
        {
            if (nDir > 0)
            {
                return n < recCount ? n + 1 : 0;
            }
            return n == 0 ? recCount : n - 1;
        }

        private void Moved() { }
        private void RecordChanged() { }
        private void RecordAdded() { }
        private void RebuildOrders() { }
        private void CloseOrders() { }
    }
}
