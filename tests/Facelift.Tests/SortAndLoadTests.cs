/*
 * Checks three runtime helpers. VOPPNewAsort sorts an __Array in place over an optional one-based
 * start and count, with an optional comparison codeblock. RepoTime2String turns a count of seconds
 * into date and time text. VulcanLoadLibrary loads only the Facelift assembly.
 */
using System;
using System.Linq;
using Vulcan;
using Xunit;
using A = ADAM.Functions;

public class SortAndLoadTests
{
    private static __Array Ints(params int[] values)
    {
        __Array a = new __Array();
        foreach (int v in values)
            a.Add((__Usual)v);
        return a;
    }

    private static string Show(__Array a)
    {
        return string.Join(",", Enumerable.Range(0, a.Count).Select(i => ((int)a.__GetElement(i)).ToString()));
    }

    [Fact]
    public void VOPPNewAsortSortsWholeArrayRangeOrByCodeblock()
    {
        __Array all = Ints(5, 3, 9, 1, 7);
        __Usual result = A.VOPPNewAsort((__Usual)all);
        // The same array object comes back, now sorted in place.
        Assert.Same(all, (__Array)result);
        Assert.Equal("1,3,5,7,9", Show(all));

        // Elements 2 to 4 only.
        __Array part = Ints(9, 8, 7, 6, 5);
        // Start 2 and count 3 are one-based, so only 8,7,6 are reordered and the ends stay put.
        A.VOPPNewAsort((__Usual)part, (__Usual)2, (__Usual)3);
        Assert.Equal("9,6,7,8,5", Show(part));

        // Given order, and a range of more than 14 elements so the sort takes wider gaps.
        __Array many = Ints(Enumerable.Range(1, 40).ToArray());
        // The block returns true when its first argument goes first, so a > b gives descending
        // order over all 40 values.
        A.VOPPNewAsort((__Usual)many, __Usual._NIL, __Usual._NIL, (__Usual)(Codeblock)new FuncBlock(2, a => (__Usual)(a[0] > a[1])));
        Assert.Equal(string.Join(",", Enumerable.Range(1, 40).Reverse()), Show(many));
    }

    [Fact]
    public void RepoTime2StringGivesDateAndTimeFromSeconds()
    {
        // The runtime's default date format, MM/DD/YY.
        Assert.Equal("01/01/70 00:00:00", A.RepoTime2String(0u));
        // 90061 is 86400 + 3600 + 60 + 1: one day, one hour, one minute and one second after zero.
        Assert.Equal("01/02/70 01:01:01", A.RepoTime2String(90061u));
        Assert.Equal("02/29/00 23:59:59", A.RepoTime2String(951868799u));
    }

    [Fact]
    public void VulcanLoadLibraryRunsFaceliftInitAndRefusesOtherAssemblies()
    {
        var facelift = typeof(Facelift.Wizard.VoRepoApplication).Assembly;
        Assert.Same(facelift, VulcanRTFuncs.Functions.VulcanLoadLibrary(facelift.Location));

        string sdk = typeof(SDKDef28.Functions).Assembly.Location;
        // Any other assembly raises an ArgumentException whose message contains the path.
        var refused = Assert.Throws<ArgumentException>(() => VulcanRTFuncs.Functions.VulcanLoadLibrary(sdk));
        Assert.Contains(sdk, refused.Message);
    }
}
