/*
 * Puts file and directory operations behind one interface: whole-file text reads and writes,
 * directory creation, existence checks, pattern searches, deletion and copying.
 */
using System.IO;

public interface IFileSystem
{
    string ReadAllText(string path);

    void WriteAllText(string path, string contents);

    void CreateDirectory(string path);

    bool DirectoryExists(string path);

    bool FileExists(string path);

    /// <summary>
    /// SearchOption chooses top-directory-only or recursive search.
    /// </summary>
    string[] GetFiles(string path, string searchPattern, SearchOption searchOption);

    string[] GetDirectories(string directory, string searchPattern);

    void DeleteFile(string path);

    void CopyFile(string sourcePath, string destinationPath);
}
