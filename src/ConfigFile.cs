using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Declares the kernel32 INI profile read and write functions. FilePath holds the INI file path
/// passed to them.
/// </summary>
public sealed class ConfigFile
{
    public string FilePath;

    [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
    private static extern long WritePrivateProfileString(string section, string key, string value, string filePath);

    [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
    private static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder result, int size, string filePath);

    public ConfigFile(string path)
    {
        FilePath = path;
    }
}
