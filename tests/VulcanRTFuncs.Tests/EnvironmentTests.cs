using System;
using System.IO;
using System.Runtime.InteropServices;
using Vulcan;
using Xunit;
using F = VulcanRTFuncs.Functions;

// The process environment: variables, the program's name, the call stack, debug output, OEM text.
public class EnvironmentTests
{
    [DllImport("libc")]
    static extern int dup(int fd);

    [DllImport("libc")]
    static extern int dup2(int fd, int fd2);

    [DllImport("libc")]
    static extern int close(int fd);

    [Fact]
    public void GetEnvAndSetEnv()
    {
        string name = "ENVTEST_" + Guid.NewGuid().ToString("N");
        Assert.Equal("", F.GetEnv(name));
        Assert.True(F.SetEnv(name, "one", false));
        Assert.True(F.SetEnv(name, "two", true));
        Assert.Equal("one;two", F.GetEnv(name));
        Assert.True(F.SetEnv(name, "", false));
        Assert.Equal("", F.GetEnv(name));
    }

    [Fact]
    public void ExecNameAndProcName()
    {
        string full = F.ExecName(true);
        Assert.True(File.Exists(full));
        Assert.Equal(Path.GetFileName(full), F.ExecName(false));
        Assert.Equal("ENVIRONMENTTESTS:EXECNAMEANDPROCNAME", F.ProcName());
    }

    [Fact]
    public void DebOutWritesTheDebugOutput()
    {
        // The debug output of the kernel32 stand-in is the process's standard error (fd 2).
        string file = Path.GetTempFileName();
        int saved = dup(2);
        using (FileStream fs = new FileStream(file, FileMode.Open))
        {
            dup2((int)fs.SafeFileHandle.DangerousGetHandle(), 2);
            try
            {
                F.DebOut(new __Usual[] { "debout", 7, true });
            }
            finally
            {
                dup2(saved, 2);
                close(saved);
            }
        }
        Assert.Equal("debout, 7, .T.\n", File.ReadAllText(file));
        File.Delete(file);
    }

    [Fact]
    public void Ansi2OemAndBack()
    {
        // One byte a character: "Äöü" is three bytes in code page 1252 and three in code page 437.
        string oem = F.Ansi2Oem("\u00c4\u00f6\u00fc");
        Assert.Equal(3, oem.Length);
        Assert.NotEqual("\u00c4\u00f6\u00fc", oem);
        Assert.Equal("\u00c4\u00f6\u00fc", F.Oem2Ansi(oem));
    }
}
