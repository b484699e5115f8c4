/*
 * Thin wrappers over System.IO: create a directory, read all text or get null if the file is
 * absent, and overwrite a file.
 */
using System.IO;

public static class FileService
{
    public static void CreateNewDirectroy(string path)
    {
        Directory.CreateDirectory(path);
    }

    public static string ReadFile(string path)
    {
        return File.Exists(path) ? File.ReadAllText(path) : null;
    }

    public static void ReplaceFile(string path, string text)
    {
        File.WriteAllText(path, text);
    }
}
