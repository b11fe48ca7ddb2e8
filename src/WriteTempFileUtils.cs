using System.IO;

/// <summary>
/// Folder helpers for files written by the settings windows.
/// </summary>
public static class WriteTempFileUtils
{
    public static string ExtractDirectory(string fullpath)
    {
        return Path.GetDirectoryName(fullpath);
    }

    public static void CreateDirectory(string directory)
    {
        if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            Directory.CreateDirectory(directory);
    }
}
