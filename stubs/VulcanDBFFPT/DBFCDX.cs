// Stand-in for the runtime's driver assembly VulcanDBFFPT, which RegisteredRDD loads by name: the
// CDX driver of stubs/VulcanDBFCDX with its memos in an FPT file.

namespace Vulcan.RDD
{
    /// <summary>dBase III tables with CDX order bags and FPT memos.</summary>
    public class DBFCDX : _DBFCDX
    {
        protected override string MemoExt { get { return ".FPT"; } }
    }
}
