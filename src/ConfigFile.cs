/*
 * Reads and writes string values in a Windows INI file through the Win32 private-profile
 * functions.
 */
using System.Runtime.InteropServices;
using System.Text;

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

    public void IniWriteValue(string section, string key, string value)
    {
        // The return value is ignored, so a failed write goes unreported.
        WritePrivateProfileString(section, key, value, FilePath);
    }

    /// <summary>
    /// A missing file, section or key reads as an empty string.
    /// </summary>
    public string IniReadValue(string section, string key)
    {
        // Values longer than the 255-character buffer come back truncated.
        StringBuilder result = new StringBuilder(255);
        GetPrivateProfileString(section, key, string.Empty, result, result.Capacity, FilePath);
        return result.ToString();
    }
}
