using System;
using System.IO;
using Facelift.Wizard;
using Vulcan;
using Xunit;

public class INIRegistryTests
{
    [Fact]
    public void QueriesGiveDefaultsAndReadBackWhatSetValueWrote()
    {
        string file = Path.Combine(Path.GetTempPath(), "facelift-" + Guid.NewGuid().ToString("N") + ".cfg");
        try
        {
            var reg = new VOPPINIRegistry((__Usual)file);
            Assert.Equal(file, reg.cFile);
            // Only the last part of the key becomes the section.
            reg.OpenKey((__Usual)"Software\\Facelift\\Editor");
            Assert.Equal("Editor", reg.cSection);

            Assert.Equal(7, (int)reg.QueryInt((__Usual)"Size", (__Usual)7));
            Assert.Equal("none", (string)reg.QueryString((__Usual)"Title", (__Usual)"none"));
            Assert.Equal("", (string)reg.QueryString((__Usual)"Title"));

            Assert.True((bool)reg.SetValue((__Usual)"Size", (__Usual)42));
            Assert.True((bool)reg.SetValue((__Usual)"Title", (__Usual)"Hello World"));
            Assert.False((bool)reg.SetValue((__Usual)"When", (__Usual)true));
            Assert.Equal(42, (int)reg.QueryInt((__Usual)"SIZE", (__Usual)0));
            Assert.Equal("Hello World", (string)reg.QueryString((__Usual)"title", (__Usual)"none"));
            Assert.Equal(new[] { "[Editor]", "Size=42", "Title=Hello World" }, File.ReadAllLines(file));

            // A deleted value stays as an empty entry.
            reg.DeleteValue((__Usual)"Title");
            Assert.Equal("", (string)reg.QueryString((__Usual)"Title", (__Usual)"none"));

            // Another key of the same file is another section.
            var other = new VOPPINIRegistry((__Usual)file);
            other.OpenKey((__Usual)"View");
            Assert.Equal(0, (int)other.QueryInt((__Usual)"Size", (__Usual)0));
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void DefaultFileIsCavo28CfgBesideTheHostProgram()
    {
        // The host here is the test runner's program: the .exe that mono was started with.
        string host = Path.GetFullPath(Environment.GetCommandLineArgs()[0]);
        Assert.Equal(Path.Combine(Path.GetDirectoryName(host), "cavo28.cfg"), new VOPPINIRegistry().cFile);
    }
}
