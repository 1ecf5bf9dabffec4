/*
 * Tests the runtime settings: that a new thread starts from the defaults, how SetExact changes
 * string equality, and how SetDefault and SetPath make File look for a relative name. Every setter
 * returns the previous value, which the tests use to restore state in finally.
 */
using System;
using System.IO;
using System.Threading;
using Vulcan;
using Xunit;
using F = VulcanRTFuncs.Functions;

// The runtime's settings: each thread starts from the defaults; SetExact, SetDefault and SetPath.
[Collection("Settings")]
public class SettingsTests
{
    [Fact]
    public void InitSettingsGivesTheDefaults()
    {
        string got = null;
        F.SetExact(true);
        try
        {
            // Settings belong to the thread: a new one starts from the defaults.
            Thread t = new Thread(() => { F.InitSettings(); got = string.Join(",", F.SetExact(), F.SetDecimal(), F.GetDateFormat(), F.SetEpoch(), F.SetInternational(), F.SetCollation()); });
            t.Start();
            t.Join();
        }
        finally
        {
            // Reset on this thread so the change does not carry into other tests.
            F.SetExact(false);
        }
        Assert.Equal("False,2,MM/DD/YY,1900,WINDOWS,CLIPPER", got);
    }

    [Fact]
    public void SetExactDecidesEquals()
    {
        bool old = F.SetExact(false);
        try
        {
            // With exact off, only as many characters as the right operand has are compared, so
            // "abcd" equals "ab" but not the other way round.
            Assert.True(__Usual.__InexactEquals("abcd", "ab"));
            Assert.False(__Usual.__InexactEquals("ab", "abcd"));
            Assert.False(F.SetExact(true));
            Assert.False(__Usual.__InexactEquals("abcd", "ab"));
            // With exact on, trailing blanks are still ignored.
            Assert.True(__Usual.__InexactEquals("ab  ", "ab"));
        }
        finally
        {
            F.SetExact(old);
        }
    }

    [Fact]
    public void SetDefaultAndSetPathWhereFileLooks()
    {
        string dir1 = Path.Combine(Path.GetTempPath(), "set1-" + Guid.NewGuid().ToString("N")), dir2 = dir1.Replace("set1-", "set2-");
        string one = Path.Combine(dir1, "one.txt"), two = Path.Combine(dir2, "two.txt");
        Directory.CreateDirectory(dir1);
        Directory.CreateDirectory(dir2);
        File.WriteAllText(one, "1");
        File.WriteAllText(two, "2");
        try
        {
            // Before SetDefault the name resolves against the current directory, which has no
            // one.txt.
            Assert.False(F.File("one.txt"));
            F.SetDefault(dir1);
            Assert.True(F.File("one.txt"));
            // FPathName returns the full path of the file the last File call found.
            Assert.Equal(one, F.FPathName());
            // An empty default is no default, not the root folder.
            F.SetDefault("");
            // Dropping the leading separator makes a relative name, which must not resolve against
            // the root.
            Assert.False(F.File(one.Substring(1)));
            F.SetPath(dir1 + ";" + dir2);
            // SetPath takes a semicolon list, and File searches each folder until it finds the
            // file.
            Assert.True(F.File("two.txt"));
            Assert.Equal(two, F.FPathName());
        }
        finally
        {
            F.SetDefault("");
            F.SetPath("");
            Directory.Delete(dir1, true);
            Directory.Delete(dir2, true);
        }
    }
}
