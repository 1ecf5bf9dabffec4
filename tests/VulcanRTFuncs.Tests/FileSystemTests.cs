/*
 * Checks the runtime's file functions against a temp folder that each test instance builds in its
 * constructor and deletes in Dispose. The folder holds a.txt (5 bytes, fixed write time) and b.prg
 * (2 bytes), so sizes, dates and wildcard matches are known in advance. The tests that change the
 * current directory save it first and restore it in a finally block.
 */
using System;
using System.IO;
using Vulcan;
using Xunit;
using F = VulcanRTFuncs.Functions;

// The file system functions on a temp folder. The file search, FError and the current directory
// are process-wide, so these run in the Settings collection.
[Collection("Settings")]
public class FileSystemTests : IDisposable
{
    /// <summary>
    /// A fresh Guid in the folder name gives every test instance its own folder, so no test sees
    /// another's files.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "fs-" + Guid.NewGuid().ToString("N"));

    public FileSystemTests()
    {
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "a.txt"), "12345");
        File.WriteAllText(Path.Combine(dir, "b.prg"), "xy");
        // The time is set after the write because WriteAllText stamps the file with the current
        // time; FDate and FTime below read this value back.
        File.SetLastWriteTime(Path.Combine(dir, "a.txt"), new DateTime(2021, 3, 4, 5, 6, 7));
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    [Fact]
    public void FileAndFFirstFNextAndDirectoryFindTheFiles()
    {
        Assert.True(F.File(Path.Combine(dir, "a.txt")));
        // File accepts a wildcard pattern and is true when anything matches.
        Assert.True(F.File(Path.Combine(dir, "*.prg")));
        Assert.False(F.File(Path.Combine(dir, "c.txt")));

        Assert.True(F.FFirst(Path.Combine(dir, "a.*"), 0));
        Assert.Equal("a.txt", F.FName());
        Assert.Equal(5u, F.FSize());
        Assert.Equal("20210304", F.DToS(F.FDate()));
        Assert.Equal("05:06:07", F.FTime());
        Assert.Equal(0u, F.FAttrib() & 0x17);
        // a.txt is the only match, so FNext fails, and after that FName reports an empty name.
        Assert.False(F.FNext());
        Assert.Equal("", F.FName());

        __Array files = F.Directory(Path.Combine(dir, "*.txt"), 0);
        Assert.Equal(1, (int)files.Length);
        // Directory returns one row per match: element 0 is the name and element 1 is the size.
        __Array row = (__Array)files.__GetElement(0);
        Assert.Equal("a.txt", (string)row.__GetElement(0));
        Assert.Equal(5, (int)row.__GetElement(1));
    }

    [Fact]
    public void DirMakeDirChangeCurDirDirRemoveAndFErase()
    {
        // The current directory is saved because DirChange changes it for the whole process, and
        // other tests resolve relative names against it.
        string sub = Path.Combine(dir, "sub"), cwd = Directory.GetCurrentDirectory();
        Assert.Equal(0, F.DirMake(sub));
        try
        {
            Assert.Equal(0, F.DirChange(sub));
            // CurDir leaves out the drive and the leading separator.
            Assert.Equal(sub.Substring(1), F.CurDir());
            // On a path with no drive letter, CurDrive is empty.
            Assert.Equal("", F.CurDrive());
        }
        finally
        {
            Directory.SetCurrentDirectory(cwd);
        }
        Assert.Equal(0, F.DirRemove(sub));
        Assert.False(Directory.Exists(sub));

        string b = Path.Combine(dir, "b.prg");
        Assert.True(F.FErase(b));
        Assert.False(File.Exists(b));
        // The second erase fails because the file is already gone, and FError then reports 2.
        Assert.False(F.FErase(b));
        Assert.Equal(2u, F.FError());
    }

    [Fact]
    public void DiskSpaceIsTheFreeSpace()
    {
        // The slack is 64 << 20 = 67,108,864 bytes, because free space can change between this
        // reading and the runtime's own.
        long free = new DriveInfo(dir).AvailableFreeSpace, slack = 64 << 20;
        Assert.InRange(F.DiskSpace(dir), free - slack, free + slack);
        string cwd = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(dir);
        try
        {
            // Without an argument DiskSpace measures the current directory's volume, which is why
            // the directory is switched first.
            Assert.InRange(F.DiskSpace(), free - slack, free + slack);
        }
        finally
        {
            Directory.SetCurrentDirectory(cwd);
        }
    }

    [Fact]
    public void SplitPathFindsADriveOnlyAsLetterAndColon()
    {
        string drive = null, path = null, file = null, ext = null;
        F.SplitPath("/tmp/dir/file.txt", ref drive, ref path, ref file, ref ext);
        // The path keeps its trailing separator and the extension keeps its dot; a leading "/" is
        // no drive.
        Assert.Equal(new[] { "", "/tmp/dir/", "file", ".txt" }, new[] { drive, path, file, ext });
        F.SplitPath("C:app.prg", ref drive, ref path, ref file, ref ext);
        Assert.Equal(new[] { "C:", "", "app", ".prg" }, new[] { drive, path, file, ext });
    }
}
