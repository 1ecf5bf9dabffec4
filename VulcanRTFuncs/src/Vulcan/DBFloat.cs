#pragma warning disable 1591
namespace Vulcan
{
    /// <summary>A numeric field value as a driver returns it: the value with the field's length and decimals.</summary>
    public struct DBFloat
    {
        public double Value;
        public int Digits;
        public int Decimals;

        public DBFloat(double value, int digits, int decimals)
        {
            Value = value;
            Digits = digits;
            Decimals = decimals;
        }
    }

    /// <summary>One field of a join: the source area and the source field's 0-based position.</summary>
    public struct _JOINFIELD
    {
        public uint uiSrcSel;
        public uint uiSrcPos;
    }
}
#pragma warning restore 1591
