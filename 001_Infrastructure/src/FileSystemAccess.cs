using System.IO;

/// <summary>
/// IFileSystem on the local disk (System.IO).
/// </summary>
public class FileSystemAccess : IFileSystem
{
    public string ReadAllText(string path) => File.ReadAllText(path);

    public void WriteAllText(string path, string contents) => File.WriteAllText(path, contents);

    public void CreateDirectory(string path) => Directory.CreateDirectory(path);

    public bool DirectoryExists(string path) => Directory.Exists(path);

    public bool FileExists(string path) => File.Exists(path);

    public string[] GetFiles(string path, string searchPattern, SearchOption searchOption) => Directory.GetFiles(path, searchPattern, searchOption);

    public string[] GetDirectories(string directory, string searchPattern) => Directory.GetDirectories(directory, searchPattern);

    public void DeleteFile(string path) => File.Delete(path);

    public void CopyFile(string sourcePath, string destinationPath) => File.Copy(sourcePath, destinationPath);
}
