using System;

namespace Vulcan
{
    /// <summary>Generic error codes (Error.GenCode); texts are the resources RT_MSG_ERR_n.</summary>
    public static class ErrorCode
    {
        /// <summary>Argument error.</summary>
        public const uint Base_Argument = 1;
        /// <summary>Index or bound error.</summary>
        public const uint Base_IndexOutOfRange = 2;
        /// <summary>Numeric overflow.</summary>
        public const uint Overflow_Error = 4;
        /// <summary>Data type error: a value could not be converted.</summary>
        public const uint Conversion_Error = 33;
        /// <summary>Write to a locked (read-only) array.</summary>
        public const uint Base_ArrayIsLocked = 39;
        /// <summary>A .NET exception not raised by the runtime; past the numbered texts, so its text is RT_MSG_ERR_UNKNOWN.</summary>
        public const uint _RawException = 60;
    }

    /// <summary>Error severity levels (Error.Severity).</summary>
    public static class ErrorSeverityLevel
    {
        public const uint Warning = 1;
        public const uint Severe = 2;
    }

    /// <summary>Subcodes of database errors; each name is also the resource key of its text.</summary>
    public enum SubCodes : uint
    {
        EDB_SEEK = 1001,
        EDB_GOTO = 1003,
        EDB_SETRELATION = 1004,
        EDB_USE = 1005,
        EDB_CREATEINDEX = 1006,
        EDB_ORDLISTADD = 1008,
        EDB_FIELDNAME = 1009,
        EDB_BADALIAS = 1010,
        EDB_DUPALIAS = 1011,
        EDB_SETFILTER = 1012,
        EDB_RDDNOTFOUND = 1015,
        EDB_FIELDINDEX = 1017,
        EDB_SELECT = 1018,
        EDB_EXPRESSION = 1022,
        EDB_DRIVERLOAD = 1030,
        EDB_PARAM = 1031,
        EDB_NOAREAS = 1032,
        EDB_NOFIELDS = 1035,
        EDB_DBSTRUCT = 1041,
        EDB_NOTABLE = 1050,
        EDB_PUTVALUE = 1122,
    }

    /// <summary>
    /// Ids of runtime strings; each name is also its resource key. SetLiteral counts its ten
    /// slots from RT_MSG_LITERAL + 1.
    /// </summary>
    public enum VOStringResources : uint
    {
        RT_MSG_LITERAL = 100,
        RT_MSG_SHORT_TRUE = 101,
        RT_MSG_SHORT_FALSE = 102,
        RT_MSG_LONG_TRUE = 103,
        RT_MSG_LONG_FALSE = 104,
        RT_MSG_SHORT_YES = 105,
        RT_MSG_SHORT_NO = 106,
        RT_MSG_LONG_YES = 107,
        RT_MSG_LONG_NO = 108,
    }

    /// <summary>Picture functions of Transform (the @ part of a picture).</summary>
    [Flags]
    public enum TransformFunc
    {
        None = 0,
        /// <summary>@B</summary>
        Left = 0x0001,
        /// <summary>@C</summary>
        Credit = 0x0002,
        /// <summary>@D</summary>
        Date = 0x0004,
        /// <summary>@E</summary>
        British = 0x0008,
        /// <summary>@R</summary>
        NonTemplate = 0x0010,
        /// <summary>@X</summary>
        Debit = 0x0020,
        /// <summary>@Z</summary>
        ZeroBlank = 0x0040,
        /// <summary>@(</summary>
        ParenLeft = 0x0080,
        /// <summary>@)</summary>
        ParenRight = 0x0100,
        /// <summary>@!</summary>
        Upper = 0x0200,
        /// <summary>@Y</summary>
        YesNo = 0x0400,
    }

    /// <summary>File attributes as the file search functions test them.</summary>
    public enum FAttribute : uint
    {
        FA_HIDDEN = 2,
        FA_SYSTEM = 4,
    }
}
