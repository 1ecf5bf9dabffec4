using System;
using System.IO;
using Xunit;
using F = VulcanRTFuncs.Functions;

// The low-level file functions on temp files, through the kernel32 stand-in (stubs/native).
// FError and NetErr are process-wide, so these run in the Settings collection.
[Collection("Settings")]
public unsafe class FileTests
{
    static bool Failed(void* h)
    {
        return ((IntPtr)h).ToInt32() == -1;
    }

    [Fact]
    public void WriteSeekReadRoundTrip()
    {
        string cFile = Path.GetTempFileName();
        try
        {
            void* h = F.FCreate(cFile);
            Assert.False(Failed(h));
            Assert.Equal(14u, F.FWrite(h, "one\r\ntwo\nthree"));
            Assert.Equal(0, F.FSeek(h, 0, F.FS_SET));
            // A buffer of 4 ends at the CR: the LF after it still belongs to the line end.
            Assert.Equal("one", F.FReadLine(h, 4));
            Assert.Equal(5, F.FTell(h));
            Assert.Equal("two", F.FReadLine(h));
            Assert.Equal("thr", F.FreadStr(h, 3));
            string c = null;
            Assert.Equal(2u, F.FRead(h, ref c, 10));
            Assert.Equal("ee", c);
            Assert.Equal(3u, F.FChSize(h, 3));
            Assert.True(F.FCommit(h));
            Assert.True(F.FClose(h));

            h = F.FOpen(cFile);
            Assert.False(Failed(h));
            Assert.Equal(3, F.FSeek(h, 0, F.FS_END));
            Assert.Equal(0u, F.FRewind(h));
            Assert.Equal("one", F.FreadStr(h, 10));
            Assert.True(F.FClose(h));
            Assert.False(F.FClose(h));
            Assert.Equal(6u, F.FError());

            // FWriteLine with a count writes that many characters, then CR LF.
            h = F.FCreate(cFile);
            Assert.Equal(4u, F.FWriteLine(h, "xyz", 2));
            Assert.True(F.FClose(h));
            Assert.Equal("xy\r\n", File.ReadAllText(cFile));
        }
        finally
        {
            File.Delete(cFile);
        }
    }

    [Fact]
    public void MemoWritThenMemoRead()
    {
        string cFile = Path.GetTempFileName();
        try
        {
            Assert.True(F.MemoWrit(cFile, "memo\r\ntext"));
            Assert.Equal("memo\r\ntext", F.MemoRead(cFile));
            // One byte a character (code page 1252).
            Assert.True(F.MemoWrit(cFile, "Gr\u00fc\u00dfe"));
            Assert.Equal(5, new FileInfo(cFile).Length);
            Assert.Equal("Gr\u00fc\u00dfe", F.MemoRead(cFile));
        }
        finally
        {
            File.Delete(cFile);
        }
    }

    [Fact]
    public void FFLockKeepsOthersOutUntilUnlocked()
    {
        string cFile = Path.GetTempFileName();
        void* h1 = F.FOpen(cFile, F.FO_DENYNONE | 2u);
        void* h2 = F.FOpen(cFile, F.FO_DENYNONE | 2u);
        try
        {
            Assert.True(F.FFLock(h1, 0, 10));
            Assert.False(F.FFLock(h2, 5, 10));
            Assert.Equal(33u, F.FError());
            Assert.True(F.NetErr());
            Assert.True(F.FFUnlock(h1, 0, 10));
            Assert.True(F.FFLock(h2, 5, 10));
            Assert.False(F.NetErr());
        }
        finally
        {
            F.FClose(h1);
            F.FClose(h2);
            File.Delete(cFile);
        }
    }

    [Fact]
    public void FailedOpensReportTheOsError()
    {
        string cFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
        Assert.True(Failed(F.FOpen(cFile)));
        Assert.Equal(2u, F.FError());
        Assert.Equal("", F.MemoRead(cFile));
        Assert.Equal(2u, F.FError());

        // FOpen's default mode shares nothing: a second open of an open file is a sharing violation.
        void* h = F.FCreate(cFile);
        try
        {
            Assert.True(Failed(F.FOpen(cFile)));
            Assert.Equal(32u, F.FError());
        }
        finally
        {
            F.FClose(h);
            File.Delete(cFile);
        }
    }
}
