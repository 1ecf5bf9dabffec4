using Vulcan;
using Xunit;
using F = VulcanRTFuncs.Functions;

// Nation collation: SetNatDll loads a table from the runtime's collation resource.
[Collection("Settings")]
public class CollationTests
{
    [Fact]
    public void SetNatDllChangesStringOrder()
    {
        try
        {
            // Plain byte order puts every capital before every small letter.
            Assert.True(F.SetNatDll("VO28NAT"));
            Assert.True(new __Usual("a") > new __Usual("B"));
            Assert.True(F.SetNatDll("german.dll"));
            Assert.Equal("german.dll", F.GetNatDll());
            Assert.True(new __Usual("a") < new __Usual("B"));
            // An unknown nation fails and keeps the table in use.
            Assert.False(F.SetNatDll("NOSUCH"));
            Assert.Equal("german.dll", F.GetNatDll());
            Assert.True(new __Usual("a") < new __Usual("B"));
            // The tables and the comparison agree on one code page.
            Assert.True(F.SetNatDll("swedish"));
            Assert.True(new __Usual("\u00f6") > new __Usual("z"));
        }
        finally
        {
            F.SetNatDll("VO28NAT");
        }
    }

    [Fact]
    public void WindowsCollationComparesByCulture()
    {
        Assert.True(F.SetNatDll("VO28NAT"));
        Assert.Equal("CLIPPER", F.SetCollation("WINDOWS"));
        try
        {
            Assert.True(new __Usual("a") < new __Usual("B"));
        }
        finally
        {
            F.SetCollation("CLIPPER");
        }
        Assert.True(new __Usual("a") > new __Usual("B"));
    }
}
