/*
 * Checks the string functions: trimming, padding, searching and replacing. Positions are 1-based,
 * and MLine hands back the position of the next line through a ref argument.
 */
using Vulcan;
using Xunit;
using F = VulcanRTFuncs.Functions;

public class StringTests
{
    [Fact]
    public void StringFunctions()
    {
        Assert.Equal("abc", F.AllTrim("  abc  "));
        Assert.Equal("  ab", F.PadL("ab", 4));
        Assert.Equal("ab**", F.PadR("ab", 4, "*"));
        Assert.Equal("bcd", F.SubStr("abcdef", 2, 3));
        // At and RAt give the 1-based position of the first and last match.
        Assert.Equal(2u, F.At("b", "abcb"));
        Assert.Equal(4u, F.RAt("b", "abcb"));
        Assert.Equal("xbcx", F.StrTran("abca", "a", "x"));
        Assert.Equal("ABC", F.Upper("aBc"));
        Assert.Equal("abc", F.Lower("aBc"));
        // Stuff removes 2 characters at position 2 and inserts "XY" there.
        Assert.Equal("aXYd", F.Stuff("abcd", 2, 2, "XY"));
        // MLine hands back the position of the next line.
        uint nPos = 0;
        Assert.Equal("ab", F.MLine("ab\r\ncd", 1, ref nPos));
        Assert.Equal("cd", F.MLine("ab\r\ncd", 1, ref nPos));
    }

    [Fact]
    public void TrimsStripBlanksOnly()
    {
        // Only spaces are trimmed: tabs, carriage returns and line feeds stay.
        Assert.Equal("\tab\r\n", F.AllTrim(" \tab\r\n "));
        Assert.Equal("\t ab", F.LTrim(" \t ab"));
        Assert.Equal("ab \n", F.RTrim("ab \n "));
    }
}
