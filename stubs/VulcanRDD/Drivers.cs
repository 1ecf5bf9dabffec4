// Stand-ins for the driver classes of the runtime's VulcanRDD assembly, which RegisteredRDD loads by
// name. Each is the table engine of DBF.cs; they differ only in their memo file.

namespace Vulcan.RDD
{
    /// <summary>dBase III tables with NTX order bags (one order a bag) and DBT memos.</summary>
    public class DBFNTX : DBF
    {
    }

    /// <summary>Tables with DBT memos.</summary>
    public class DBFMEMO : DBF
    {
    }

    /// <summary>Tables whose memos and BLOBs are kept in an FPT file, which holds binary data too.</summary>
    public class DBFBLOB : DBF
    {
        protected override string MemoExt { get { return ".FPT"; } }
    }
}
