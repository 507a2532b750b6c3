public interface IPathBuilder
{
    string BuildKeyPath(string basePath, string serialNumber, int index);

    string BuildDevicePath(string basePath, Guid deviceId);

    /// <summary>
    /// The directory is created only when asked, and the default is false.
    /// </summary>
    string BuildFullPath(string basePath, string name, Guid deviceId, bool createDirectory = false);
}
