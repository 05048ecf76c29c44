/*
 * Checks that ConfigFile reads and writes INI keys by section, using a uniquely named temporary
 * file that Dispose deletes.
 */
using System;
using System.IO;
using Xunit;

public sealed class ConfigFileTests : IDisposable
{
    private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ini");

    public void Dispose()
    {
        File.Delete(path);
    }

    [Fact]
    public void ReadsAndWritesKeysInTheirSections()
    {
        ConfigFile ini = new ConfigFile(path);

        // Reading a key from a file that does not exist yet gives an empty string, not null.
        Assert.Equal(string.Empty, ini.IniReadValue("Settings", "saveTo"));
        ini.IniWriteValue("Settings", "saveTo", "first");
        ini.IniWriteValue("Settings", "lastURL", "b");
        ini.IniWriteValue("Other", "saveTo", "d");
        ini.IniWriteValue("Settings", "saveTo", @"c:\youtube\");
        ini.IniWriteValue("Settings", "added", "e");

        // Rewriting saveTo kept it in its first place; new keys go at the end of their section,
        // and new sections go after the last one.
        Assert.Equal(new[] { "[Settings]", @"saveTo=c:\youtube\", "lastURL=b", "added=e", "[Other]", "saveTo=d" }, File.ReadAllLines(path));
        Assert.Equal(@"c:\youtube\", ini.IniReadValue("Settings", "saveTo"));
        Assert.Equal("d", ini.IniReadValue("Other", "saveTo"));
        Assert.Equal(string.Empty, ini.IniReadValue("Settings", "missing"));
    }
}
