/// <summary>
/// Finds where the product that the Coupling GuidId names is installed: the InstallLocation of its
/// uninstall entry, kept only where that folder exists.
/// </summary>
public class ProductLocator : IInitializable
{
    private const string UninstallKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";

    private readonly string? _productId;
    private readonly IFileSystem _fileSystem;
    private readonly IRegistryProvider _registryProvider;

    public ProductLocator(string? productId, IFileSystem fileSystem, IRegistryProvider registryProvider)
    {
        _productId = productId;
        _fileSystem = fileSystem;
        _registryProvider = registryProvider;
    }

    public Task<string?> LocateAsync()
    {
        if (!Guid.TryParse(_productId, out Guid id))
            return Task.FromResult<string?>(null);

        string? location = _registryProvider.GetValue(UninstallKey + id.ToString("B"), "InstallLocation");
        return Task.FromResult(location != null && _fileSystem.DirectoryExists(location) ? location : null);
    }
}
