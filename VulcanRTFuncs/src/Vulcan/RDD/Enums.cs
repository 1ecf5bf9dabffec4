#pragma warning disable 1591
namespace Vulcan.RDD
{
    /// <summary>
    /// Table information asked through RDDBase.Info. DBInfo(n) passes any number through, so the
    /// numbers the runtime asks for by number are fixed here; the others only must not collide.
    /// </summary>
    public enum DBInfo
    {
        DBI_CANPUTREC = 1,
        DBI_FCOUNT = 2,
        /// <summary>0 when no table is open.</summary>
        DBI_GETHEADERSIZE = 3,
        /// <summary>An empty date when no table is open.</summary>
        DBI_LASTUPDATE = 4,
        DBI_SETDELIMITER = 5,
        /// <summary>Record length; 0 when no table is open.</summary>
        DBI_GETRECSIZE = 7,
        /// <summary>uint[] of the locked record numbers.</summary>
        DBI_GETLOCKARRAY = 8,
        /// <summary>Open file handle of the table, usable by FSeek3 and FRead3.</summary>
        DBI_FILEHANDLE = 23,
        /// <summary>Full path of the table, extension included.</summary>
        DBI_FULLPATH = 24,
        /// <summary>True when the table holds ANSI text.</summary>
        DBI_ISANSI = 25,
        /// <summary>Number of record locks held.</summary>
        DBI_LOCKCOUNT = 31,
        /// <summary>Memo file handle; null when the table has no memo file.</summary>
        DBI_MEMOHANDLE = 38,
        /// <summary>Memo information for the field position given.</summary>
        DBI_MEMOFIELD = 104,
        DBI_BLOB_ROOT_UNLOCK = 209,
        DBI_BLOB_ROOT_GET = 211,
        DBI_BLOB_ROOT_LOCK = 212,
        /// <summary>object[] {pointer, value}.</summary>
        DBI_BLOB_DIRECT_PUT = 214,
        /// <summary>object[] {pointer, start, count}.</summary>
        DBI_BLOB_DIRECT_LIST = 215,
        /// <summary>object[] {field, start, length}.</summary>
        DBI_BLOB_GET = 216,
        /// <summary>object[] {pointer, file, mode}.</summary>
        DBI_BLOB_DIRECT_EXPORT = 217,
        /// <summary>object[] {pointer, file}.</summary>
        DBI_BLOB_DIRECT_IMPORT = 218,
        /// <summary>Mode of the next BLOB export.</summary>
        DBI_BLOB_EXPORT_MODE = 219
    }

    /// <summary>Field information asked through RDDBase.FieldInfo.</summary>
    public enum DBFieldInfo
    {
        DBS_NAME = 1,
        DBS_TYPE = 2,
        DBS_LEN = 3,
        DBS_DEC = 4,
        /// <summary>The field as a DBFFIELD.</summary>
        DBS_STRUCT = 998,
        /// <summary>Number of columns in a structure row (DBS_NAME to DBS_DEC).</summary>
        DBS_PROPERTIES = 999
    }

    /// <summary>Record information asked through RDDBase.RecInfo; DBRecordInfo(n) passes any number through.</summary>
    public enum DBRecordInfo
    {
        Deleted = 1,
        Locked = 2,
        RecordSize = 3,
        RecordNumber = 4,
        Updated = 5,
        /// <summary>Reads the record buffer again.</summary>
        Refresh = 6
    }

    /// <summary>Order information asked through RDDBase.OrderInfo; DBOrderInfo(n) passes the number through.</summary>
    public enum DBOrderInfo
    {
        CONDITION = 1,
        EXPRESSION = 2,
        POSITION = 3,
        NAME = 5,
        NUMBER = 6,
        BAGNAME = 7,
        BAGEXT = 8,
        ISDESC = 22,
        /// <summary>The key's System.TypeCode as a number (Int32, Double, DateTime, Boolean, String).</summary>
        KEYTYPE = 24,
        KEYCOUNT = 26,
        KEYADD = 36,
        KEYDELETE = 37,
        /// <summary>Top scope of the controlling order (OrdScope 0).</summary>
        SCOPETOP = 39,
        /// <summary>Bottom scope of the controlling order (OrdScope 1).</summary>
        SCOPEBOTTOM = 40,
        SCOPETOPCLEAR = 41,
        SCOPEBOTTOMCLEAR = 42,
        UNIQUE = 43,
        ORDERCOUNT = 44,
        SKIPUNIQUE = 46
    }
}
#pragma warning restore 1591
