// Stand-in for the copy part of the runtime's DBF drivers (see DBF.cs): one record appended into
// another area (COPY, APPEND FROM, TOTAL) and a sorted copy of a scope (SORT).

using System;
using System.Collections.Generic;

namespace Vulcan.RDD
{
    public partial class DBF
    {
        /// <summary>
        /// Appends the current record into info.lpaDest: the whole buffer when both tables can
        /// (uiFlags bit 2), else field by field through the transfer items.
        /// </summary>
        public override bool TransRec(DBTRANSINFO info)
        {
            RDDBase oDest = info.lpaDest;
            if ((info.uiFlags & 2) != 0)
            {
                byte[] rec = null;
                return GetRec(ref rec) && oDest.Append(true) && oDest.PutRec(rec);
            }
            if (!oDest.Append(true))
            {
                return false;
            }
            for (uint i = 0; i < info.uiItemCount; i++)
            {
                object oValue = null;
                DBTRANSITEM item = info.lpTransItems[i];
                if (!GetValue(item.uiSource, ref oValue) || !oDest.PutValue(item.uiDest, oValue))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies the records of the scope into info.dbtri.lpaDest in the order of the sort items:
        /// flag 1 compares text without regard to case, 256 sorts descending. Equal keys keep
        /// their record order.
        /// </summary>
        public override bool Sort(DBSORTINFO info)
        {
            var records = new List<KeyValuePair<uint, object[]>>();
            EachInScope(info.dbtri.dbsci, () =>
            {
                object[] keys = new object[info.uiItemCount];
                for (int i = 0; i < keys.Length; i++)
                {
                    int nField = info.lpdbsItem[i].iField;
                    object oKey = Norm(Decode(fields[nField], buffer, offsets[nField]));
                    if (oKey is string && (info.lpdbsItem[i].iFlags & 1) != 0)
                    {
                        oKey = ((string)oKey).ToUpperInvariant();
                    }
                    keys[i] = oKey;
                }
                records.Add(new KeyValuePair<uint, object[]>(recNo, keys));
                return true;
            });
            records.Sort((x, y) =>
            {
                for (int i = 0; i < x.Value.Length; i++)
                {
                    int n = Compare(x.Value[i], y.Value[i]);
                    if (n != 0)
                    {
                        return (info.lpdbsItem[i].iFlags & 256) != 0 ? -n : n;
                    }
                }
                return x.Key.CompareTo(y.Key);
            });
            foreach (KeyValuePair<uint, object[]> pair in records)
            {
                GoTo(pair.Key);
                if (!TransRec(info.dbtri))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
