using System;
using Vulcan.Runtime;

#pragma warning disable 1591
namespace Vulcan.RDD
{
    /// <summary>What Open and Create get: the file name without its extension and the extension apart.</summary>
    public class DBOPENINFO
    {
        public string sName;
        /// <summary>".dbf", "" when the name has none, "." when the name ends in ".".</summary>
        public string sExt;
        public bool fShared;
        public bool fReadOnly;
        /// <summary>Upper case.</summary>
        public string sAlias;
        public uint uiArea;
    }

    /// <summary>One field of a table structure.</summary>
    public class DBFFIELD
    {
        public string Name;
        public string Type;
        public uint Length;
        public uint Decimals;

        public DBFFIELD(string cName, string cType, uint nLength, uint nDecimals)
        {
            Name = cName;
            Type = cType;
            Length = nLength;
            Decimals = nDecimals;
        }

        /// <summary>True when type, length and decimals are the same, so the field's bytes can be copied as they are.</summary>
        public bool SameTypeAs(DBFFIELD oField)
        {
            return String.Equals(Type, oField.Type, StringComparison.OrdinalIgnoreCase) && Length == oField.Length && Decimals == oField.Decimals;
        }
    }

    /// <summary>Scope of a command: FOR and WHILE blocks, NEXT count, a record, REST.</summary>
    public class DBSCOPEINFO
    {
        public ICodeblock itmCobFor;
        public ICodeblock itmCobWhile;
        public int lNext;
        public object itmRecID;
        public bool fRest;
        public bool fLast;
    }

    public class DBSEEKINFO
    {
        public object lpval;
        public bool fSoft;
        public bool fLast;
    }

    /// <summary>Order request: itmOrder is a name, a number or null; itmResult carries the value in and out.</summary>
    public class DBORDERINFO
    {
        public object itmResult;
        public object itmOrder;
        public string sBagName;
        public bool fAllTags;
    }

    /// <summary>Conditions for the next order created: the arguments of OrdCondSet.</summary>
    public class DBORDERCONDINFO
    {
        public string abFor;
        public ICodeblock itmCobFor;
        public bool fAll;
        public ICodeblock itmCobWhile;
        public ICodeblock itmCobEval;
        public int lStep;
        public object itmStartRecID;
        public int lNextCount;
        public object itmRecID;
        public bool fRest;
        public bool fDescending;
    }

    public class DBORDERCREATEINFO
    {
        public bool fUnique;
        public string abBagName;
        public string abExpr;
        public ICodeblock itmCobExpr;
        public object itmOrder;
        public DBORDERCONDINFO lpdbOrdCondInfo;
    }

    /// <summary>One field to copy; both positions are 0-based.</summary>
    public struct DBTRANSITEM
    {
        public uint uiSource;
        public uint uiDest;
    }

    /// <summary>
    /// Copy of records into lpaDest. uiFlags bit 1: every field maps; bit 2: both tables answer
    /// DBI_CANPUTREC with true, so whole record buffers can be copied.
    /// </summary>
    public class DBTRANSINFO
    {
        public RDDBase lpaDest;
        public DBSCOPEINFO dbsci;
        public uint uiFlags;
        public uint uiItemCount;
        public DBTRANSITEM[] lpTransItems;

        public DBTRANSINFO(uint nItems)
        {
            lpTransItems = new DBTRANSITEM[nItems];
            dbsci = new DBSCOPEINFO();
        }
    }

    /// <summary>One sort key: iField is 0-based; iFlags 1 ignores case, 4 is the B option, 256 sorts descending.</summary>
    public struct DBSORTITEM
    {
        public int iFlags;
        public int iField;
    }

    public class DBSORTINFO
    {
        public DBTRANSINFO dbtri;
        public DBSORTITEM[] lpdbsItem;
        public uint uiItemCount;

        public DBSORTINFO(uint nTransItems, uint nSortItems)
        {
            dbtri = new DBTRANSINFO(nTransItems);
            lpdbsItem = new DBSORTITEM[nSortItems];
            uiItemCount = nSortItems;
        }
    }

    public class DBEVALINFO
    {
        public ICodeblock itmBlock;
        public DBSCOPEINFO dbsci = new DBSCOPEINFO();
    }

    public class DBRELINFO
    {
        public ICodeblock itmCobExpr;
        public RDDBase lpaParent;
        public RDDBase lpaChild;
        public string abKey;
    }

    public struct DBFILTERINFO
    {
        public string abFilterText;
        public ICodeblock itmCobExpr;
    }

    /// <summary>A lock request; the driver sets fResult.</summary>
    public struct DBLOCKINFO
    {
        /// <summary>Exclusive locks one record and releases the others, Multiple adds one record to the locks held, File locks the table.</summary>
        public enum LockMethod
        {
            Exclusive = 1,
            Multiple = 2,
            File = 3
        }

        public object itmRecID;
        public LockMethod uiMethod;
        public bool fResult;
    }
}
#pragma warning restore 1591
