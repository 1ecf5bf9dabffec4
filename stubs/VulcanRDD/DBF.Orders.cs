// Stand-in for the order and relation part of the runtime's DBF drivers (see DBF.cs). An order is
// kept in memory as its keys sorted with the runtime's collation; its bag file holds what rebuilds
// it when the bag is opened again, one line a tag: name, flags (U unique, D descending), key
// expression and FOR expression, separated by tabs. NTX bags hold one order, CDX bags several tags.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Vulcan.Runtime;

namespace Vulcan.RDD
{
    public partial class DBF
    {
        private sealed class Order
        {
            internal string Name;
            internal string Bag;
            internal string Expr = "";
            internal string ForExpr = "";
            internal ICodeblock KeyBlock;
            internal ICodeblock ForBlock;
            internal bool Unique;
            internal bool Descending;
            internal object TopScope;
            internal object BottomScope;
            internal readonly List<KeyValuePair<object, uint>> Keys = new List<KeyValuePair<object, uint>>();
        }

        private readonly List<Order> orders = new List<Order>();
        private Order order;
        private DBORDERCONDINFO condition;
        private readonly List<DBRELINFO> relations = new List<DBRELINFO>();

        /// <summary>Order bag extension; a .CDX bag holds several tags, any other bag one order.</summary>
        protected virtual string BagExt { get { return ".NTX"; } }

        private bool MultiTag
        {
            get { return String.Equals(BagExt, ".CDX", StringComparison.OrdinalIgnoreCase); }
        }

        #region Keys
        /// <summary>A key as it is compared: strings and logicals as they are, dates as DateTime, numbers as double.</summary>
        private static object Norm(object oKey)
        {
            if (oKey == null)
            {
                return "";
            }
            if (oKey is DBFloat)
            {
                return ((DBFloat)oKey).Value;
            }
            if (oKey is string || oKey is bool || oKey is DateTime)
            {
                return oKey;
            }
            if (oKey is __VODate)
            {
                return (DateTime)(__VODate)oKey;
            }
            return Convert.ToDouble(oKey, CultureInfo.InvariantCulture);
        }

        /// <summary>Compares two keys; strings byte by byte through the runtime's collation, a shorter one first.</summary>
        private int Compare(object a, object b)
        {
            if (a is string)
            {
                byte[] x = encoding.GetBytes((string)a), y = encoding.GetBytes((string)b);
                int r = State.StringCompare(x, y, (uint)Math.Min(x.Length, y.Length));
                return r != 0 ? r : x.Length.CompareTo(y.Length);
            }
            return ((IComparable)a).CompareTo(b);
        }

        /// <summary>Compares a key with a value sought or a scope: a string key only as far as the value goes.</summary>
        private int Match(object oKey, object oValue)
        {
            string cKey = oKey as string, cValue = oValue as string;
            if (cKey != null && cValue != null && cKey.Length > cValue.Length)
            {
                oKey = cKey.Substring(0, cValue.Length);
            }
            return Compare(oKey, oValue);
        }

        private int CompareEntries(Order o, KeyValuePair<object, uint> a, KeyValuePair<object, uint> b)
        {
            int r = Compare(a.Key, b.Key);
            return r != 0 ? (o.Descending ? -r : r) : a.Value.CompareTo(b.Value);
        }

        /// <summary>The key of the current record.</summary>
        private object KeyOf(Order o)
        {
            return Norm(Eval(o.KeyBlock));
        }

        /// <summary>Compiles an expression as a block over this area's fields; null for none.</summary>
        private ICodeblock Compile(string cExpr)
        {
            if (String.IsNullOrEmpty(cExpr))
            {
                return null;
            }
            bool lBlock = false;
            State.PushCurrentWorkarea(area);
            try
            {
                return State.MacroCompiler.Compile(cExpr, true, State.AppModule, ref lBlock);
            }
            finally
            {
                State.PopCurrentWorkarea();
            }
        }

        /// <summary>Reads the keys of every record that passes the FOR condition; a unique order keeps the first record of a key.</summary>
        private void Build(Order o)
        {
            uint nSaved = recNo;
            bool lEof = eof, lBof = bof, lFound = found;
            byte[] saved = buffer;
            buffer = Blank();
            o.Keys.Clear();
            for (uint n = 1; n <= recCount; n++)
            {
                ReadRecord(n, buffer);
                recNo = n;
                eof = false;
                if (o.ForBlock == null || IsTrue(Eval(o.ForBlock)))
                {
                    o.Keys.Add(new KeyValuePair<object, uint>(KeyOf(o), n));
                }
            }
            o.Keys.Sort((a, b) => CompareEntries(o, a, b));
            if (o.Unique)
            {
                // Equal keys stand together, the lowest record first.
                var keys = o.Keys.Where((e, i) => i == 0 || Compare(o.Keys[i - 1].Key, e.Key) != 0).ToList();
                o.Keys.Clear();
                o.Keys.AddRange(keys);
            }
            buffer = saved;
            recNo = nSaved;
            eof = lEof;
            bof = lBof;
            found = lFound;
        }

        /// <summary>Puts the current record's key into every order again after a write.</summary>
        private void RecordChanged()
        {
            foreach (Order o in orders)
            {
                if (o.Unique)
                {
                    Build(o);
                    continue;
                }
                o.Keys.RemoveAll(e => e.Value == recNo);
                if (o.ForBlock == null || IsTrue(Eval(o.ForBlock)))
                {
                    var entry = new KeyValuePair<object, uint>(KeyOf(o), recNo);
                    int i = o.Keys.BinarySearch(entry, Comparer<KeyValuePair<object, uint>>.Create((a, b) => CompareEntries(o, a, b)));
                    o.Keys.Insert(i < 0 ? ~i : i, entry);
                }
            }
        }

        private void RebuildOrders()
        {
            foreach (Order o in orders)
            {
                Build(o);
            }
        }

        private void CloseOrders()
        {
            orders.Clear();
            order = null;
            condition = null;
        }

        private bool InScope(Order o, object oKey)
        {
            return (o.TopScope == null || Match(oKey, ScopeValue(o.TopScope)) >= 0) && (o.BottomScope == null || Match(oKey, ScopeValue(o.BottomScope)) <= 0);
        }

        /// <summary>A scope value; a block gives the value it evaluates to.</summary>
        private static object ScopeValue(object oScope)
        {
            ICodeblock oBlock = oScope as ICodeblock;
            return Norm(oBlock != null ? oBlock.EvalBlock() : oScope);
        }
        #endregion

        #region Navigation in order
        /// <summary>
        /// The record after (nDir 1) or before (nDir -1) record n in the controlling order; from
        /// record 0, the first or the last. 0 when there is none.
        /// </summary>
        protected uint Next(uint n, int nDir)
        {
            if (order == null)
            {
                if (nDir > 0)
                {
                    return n < recCount ? n + 1 : 0;
                }
                return n == 0 ? recCount : n - 1;
            }
            List<KeyValuePair<object, uint>> keys = order.Keys;
            int i = n == 0 ? (nDir > 0 ? 0 : keys.Count - 1) : keys.FindIndex(e => e.Value == n);
            if (n != 0)
            {
                if (i < 0)
                {
                    return 0;
                }
                i += nDir;
            }
            while (n == 0 && i >= 0 && i < keys.Count && !InScope(order, keys[i].Key))
            {
                i += nDir;
            }
            return i >= 0 && i < keys.Count && InScope(order, keys[i].Key) ? keys[i].Value : 0;
        }

        /// <summary>Moves the child of every relation to the record that the parent's key gives.</summary>
        private void Moved()
        {
            foreach (DBRELINFO rel in relations)
            {
                RDDBase oChild = rel.lpaChild;
                object oKey = eof ? null : Eval(rel.itmCobExpr);
                lock (oChild)
                {
                    var info = new DBORDERINFO();
                    oChild.OrderInfo(DBOrderInfo.NUMBER, info);
                    if (oKey == null)
                    {
                        oChild.GoTo(0);
                    }
                    else if (info.itmResult is int && (int)info.itmResult > 0)
                    {
                        oChild.Seek(new DBSEEKINFO { lpval = oKey });
                    }
                    else
                    {
                        oChild.GoToId(oKey);
                    }
                }
            }
        }

        public override bool Seek(DBSEEKINFO info)
        {
            if (order == null)
            {
                return Fail(36, (uint)SubCodes.EDB_SEEK, null);
            }
            object oValue = Norm(info.lpval);
            int nSign = order.Descending ? -1 : 1;
            int i;
            try
            {
                i = info.fLast ? order.Keys.FindLastIndex(e => Match(e.Key, oValue) == 0) : -1;
                if (i < 0)
                {
                    i = order.Keys.FindIndex(e => nSign * Match(e.Key, oValue) >= 0);
                }
            }
            catch (ArgumentException e)
            {
                return Fail(33, (uint)SubCodes.EDB_SEEK, e);
            }
            uint n = i < 0 ? 0 : FirstVisible(order.Keys[i].Value, 1);
            bool lFound = n != 0 && Match(KeyOf(order), oValue) == 0;
            Load(lFound || info.fSoft ? n : 0);
            bof = false;
            found = lFound;
            Moved();
            return true;
        }
        #endregion

        #region Order lists and bags
        /// <summary>The full path of a bag; a name without extension takes the driver's.</summary>
        private string BagPath(string cBag)
        {
            return Path.GetFullPath(Path.HasExtension(cBag) ? cBag : cBag + SameCase(BagExt));
        }

        private static List<string[]> ReadBag(string cPath)
        {
            return File.Exists(cPath) ? File.ReadAllLines(cPath).Where(l => l.Length > 0).Select(l => l.Split('\t')).ToList() : new List<string[]>();
        }

        private static void WriteBag(string cPath, List<string[]> tags)
        {
            File.WriteAllLines(cPath, tags.Select(t => String.Join("\t", t)));
        }

        private static string NameOf(object oOrder)
        {
            return oOrder is string || oOrder is __Symbol ? oOrder.ToString().Trim() : null;
        }

        /// <summary>The order a request names by name or number; no order given is the controlling one.</summary>
        private Order Find(DBORDERINFO info)
        {
            string cName = NameOf(info.itmOrder);
            if (info.itmOrder == null || cName == "")
            {
                return order;
            }
            if (cName != null)
            {
                return orders.Find(o => String.Equals(o.Name, cName, StringComparison.OrdinalIgnoreCase) && (String.IsNullOrEmpty(info.sBagName) || o.Bag == BagPath(info.sBagName)));
            }
            int n = Convert.ToInt32(info.itmOrder);
            return n >= 1 && n <= orders.Count ? orders[n - 1] : null;
        }

        public override bool OrderCondition(DBORDERCONDINFO info)
        {
            // OrderCreate uses only three settings of this condition: the FOR expression, its
            // block and the descending flag. Every other setting is ignored here. The runtime's
            // drivers also apply the WHILE block, the record range and the other settings of the
            // condition when they build the order.
            condition = info;
            return true;
        }

        /// <summary>Builds an order from its key and the condition set before, writes it to its bag and makes it the controlling order.</summary>
        public override bool OrderCreate(DBORDERCREATEINFO info)
        {
            string cBag = String.IsNullOrEmpty(info.abBagName) && MultiTag ? Path.ChangeExtension(fullPath, SameCase(BagExt)) : info.abBagName;
            if (String.IsNullOrEmpty(cBag))
            {
                return Fail(1, (uint)SubCodes.EDB_CREATEINDEX, null);
            }
            var o = new Order { Bag = BagPath(cBag), Expr = info.abExpr ?? "", Unique = info.fUnique };
            o.Name = (NameOf(info.itmOrder) ?? "") != "" ? NameOf(info.itmOrder).ToUpperInvariant() : Path.GetFileNameWithoutExtension(o.Bag).ToUpperInvariant();
            o.KeyBlock = info.itmCobExpr ?? Compile(o.Expr);
            if (condition != null)
            {
                o.ForExpr = condition.abFor ?? "";
                o.ForBlock = condition.itmCobFor ?? Compile(o.ForExpr);
                o.Descending = condition.fDescending;
                condition = null;
            }
            try
            {
                Build(o);
                List<string[]> tags = MultiTag ? ReadBag(o.Bag) : new List<string[]>();
                tags.RemoveAll(t => String.Equals(t[0], o.Name, StringComparison.OrdinalIgnoreCase));
                tags.Add(new[] { o.Name, (o.Unique ? "U" : "") + (o.Descending ? "D" : ""), o.Expr, o.ForExpr });
                WriteBag(o.Bag, tags);
            }
            catch (Exception e)
            {
                return Fail(20, (uint)SubCodes.EDB_CREATEINDEX, e);
            }
            orders.RemoveAll(x => x.Bag == o.Bag && (!MultiTag || x.Name == o.Name));
            orders.Add(o);
            order = o;
            return GoTop();
        }

        /// <summary>Opens the orders of a bag (all its tags, or the one asked for); the first order opened controls.</summary>
        public override bool OrderListAdd(DBORDERINFO info, string cBagName)
        {
            string cPath = BagPath(cBagName);
            try
            {
                if (!File.Exists(cPath))
                {
                    throw new FileNotFoundException(cPath);
                }
                foreach (string[] tag in ReadBag(cPath))
                {
                    if ((!info.fAllTags && !String.Equals(NameOf(info.itmOrder), tag[0], StringComparison.OrdinalIgnoreCase)) || orders.Exists(x => x.Bag == cPath && x.Name == tag[0]))
                    {
                        continue;
                    }
                    var o = new Order { Name = tag[0], Bag = cPath, Unique = tag[1].Contains("U"), Descending = tag[1].Contains("D"), Expr = tag[2], ForExpr = tag[3] };
                    o.KeyBlock = Compile(o.Expr);
                    o.ForBlock = Compile(o.ForExpr);
                    Build(o);
                    orders.Add(o);
                    order = order ?? o;
                }
            }
            catch (Exception e)
            {
                return Fail(21, (uint)SubCodes.EDB_ORDLISTADD, e);
            }
            return true;
        }

        /// <summary>Closes an order, the orders of a bag, or every order.</summary>
        public override bool OrderListDelete(DBORDERINFO info)
        {
            string cBag = String.IsNullOrEmpty(info.sBagName) ? null : BagPath(info.sBagName);
            if (info.fAllTags)
            {
                orders.RemoveAll(o => cBag == null || o.Bag == cBag);
            }
            else
            {
                orders.Remove(Find(info));
            }
            if (!orders.Contains(order))
            {
                order = null;
            }
            return true;
        }

        /// <summary>Closes an order and removes its tag from its bag.</summary>
        public override bool OrderDestroy(DBORDERINFO info)
        {
            Order o = Find(info);
            if (o == null)
            {
                return Fail(36, 0, null);
            }
            orders.Remove(o);
            if (order == o)
            {
                order = null;
            }
            List<string[]> tags = ReadBag(o.Bag);
            tags.RemoveAll(t => String.Equals(t[0], o.Name, StringComparison.OrdinalIgnoreCase));
            WriteBag(o.Bag, tags);
            return true;
        }

        /// <summary>Makes an order the controlling one (number 0: the natural order); the previous order's name goes into itmResult.</summary>
        public override bool OrderListFocus(DBORDERINFO info)
        {
            info.itmResult = order == null ? "" : order.Name;
            if (info.itmOrder != null)
            {
                order = Find(info);
            }
            return true;
        }

        public override bool OrderListRebuild()
        {
            RebuildOrders();
            return GoTop();
        }

        public override bool OrderInfo(DBOrderInfo nOrdinal, DBORDERINFO info)
        {
            Order o = nOrdinal == DBOrderInfo.ORDERCOUNT || nOrdinal == DBOrderInfo.BAGEXT ? null : Find(info);
            object oValue = info.itmResult;
            int nPos = o == null || eof ? -1 : o.Keys.FindIndex(e => e.Value == recNo);
            switch (nOrdinal)
            {
                case DBOrderInfo.CONDITION:
                    info.itmResult = o == null ? "" : o.ForExpr;
                    break;
                case DBOrderInfo.EXPRESSION:
                    info.itmResult = o == null ? "" : o.Expr;
                    break;
                case DBOrderInfo.POSITION:
                    info.itmResult = o == null ? (eof ? 0u : recNo) : (uint)(nPos + 1);
                    break;
                case DBOrderInfo.NAME:
                    info.itmResult = o == null ? "" : o.Name;
                    break;
                case DBOrderInfo.NUMBER:
                    info.itmResult = orders.IndexOf(o) + 1;
                    break;
                case DBOrderInfo.BAGNAME:
                    info.itmResult = o == null ? "" : Path.GetFileName(o.Bag);
                    break;
                case DBOrderInfo.BAGEXT:
                    info.itmResult = BagExt;
                    break;
                case DBOrderInfo.ISDESC:
                    info.itmResult = o != null && o.Descending;
                    if (o != null && oValue is bool)
                    {
                        o.Descending = (bool)oValue;
                        Build(o);
                    }
                    break;
                case DBOrderInfo.KEYTYPE:
                    object oKey = o == null || o.Keys.Count == 0 ? null : o.Keys[0].Key;
                    info.itmResult = oKey == null ? 0 : (int)Type.GetTypeCode(oKey.GetType());
                    break;
                case DBOrderInfo.KEYCOUNT:
                    info.itmResult = o == null ? recCount : (uint)o.Keys.Count(e => InScope(o, e.Key));
                    break;
                case DBOrderInfo.KEYADD:
                    info.itmResult = o != null && !eof && nPos < 0;
                    if ((bool)info.itmResult)
                    {
                        o.Keys.Add(new KeyValuePair<object, uint>(oValue == null ? KeyOf(o) : Norm(oValue), recNo));
                        o.Keys.Sort((a, b) => CompareEntries(o, a, b));
                    }
                    break;
                case DBOrderInfo.KEYDELETE:
                    info.itmResult = nPos >= 0;
                    if (nPos >= 0)
                    {
                        o.Keys.RemoveAt(nPos);
                    }
                    break;
                case DBOrderInfo.SCOPETOP:
                case DBOrderInfo.SCOPEBOTTOM:
                    bool lTop = nOrdinal == DBOrderInfo.SCOPETOP;
                    info.itmResult = o == null ? null : lTop ? o.TopScope : o.BottomScope;
                    if (o != null && oValue != null)
                    {
                        if (lTop)
                        {
                            o.TopScope = oValue;
                        }
                        else
                        {
                            o.BottomScope = oValue;
                        }
                    }
                    break;
                case DBOrderInfo.SCOPETOPCLEAR:
                case DBOrderInfo.SCOPEBOTTOMCLEAR:
                    if (o != null && nOrdinal == DBOrderInfo.SCOPETOPCLEAR)
                    {
                        o.TopScope = null;
                    }
                    else if (o != null)
                    {
                        o.BottomScope = null;
                    }
                    break;
                case DBOrderInfo.UNIQUE:
                    info.itmResult = o != null && o.Unique;
                    break;
                case DBOrderInfo.ORDERCOUNT:
                    info.itmResult = orders.Count;
                    break;
                case DBOrderInfo.SKIPUNIQUE:
                    int nDir = oValue == null || Convert.ToInt32(oValue) >= 0 ? 1 : -1;
                    object oFrom = o == null || eof ? null : KeyOf(o);
                    do
                    {
                        Skip(nDir);
                    }
                    while (oFrom != null && !eof && !bof && Compare(KeyOf(o), oFrom) == 0);
                    info.itmResult = true;
                    break;
                default:
                    return false;
            }
            return true;
        }
        #endregion

        #region Relations
        public override bool SetRel(DBRELINFO info)
        {
            relations.Add(info);
            return true;
        }

        public override bool ClearRel()
        {
            relations.Clear();
            return true;
        }

        /// <summary>The area of a relation's child, 0 when there is no such relation.</summary>
        public override bool RelArea(uint nRelation, ref uint nArea)
        {
            nArea = 0;
            for (uint n = 1; nRelation < relations.Count && n <= MaxWorkareas; n++)
            {
                if (GetArea(n) == relations[(int)nRelation].lpaChild)
                {
                    nArea = n;
                    break;
                }
            }
            return true;
        }

        public override bool RelText(uint nRelation, ref string cKey)
        {
            cKey = nRelation < relations.Count ? relations[(int)nRelation].abKey ?? "" : "";
            return true;
        }
        #endregion
    }
}
