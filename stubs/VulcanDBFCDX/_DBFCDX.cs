// Stand-in for the runtime's driver assembly VulcanDBFCDX, which RegisteredRDD loads by name: the
// table engine of stubs/VulcanRDD/DBF.cs with CDX order bags, which hold several tags.

namespace Vulcan.RDD
{
    /// <summary>dBase III tables with CDX order bags.</summary>
    public class _DBFCDX : DBF
    {
        protected override string BagExt { get { return ".CDX"; } }
    }
}
