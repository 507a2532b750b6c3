/// <summary>
/// Registry reads behind an interface, as StartupTask hands them to ProductLocator.
/// </summary>
public interface IRegistryProvider
{
    /// <summary>The value under the full key name (hive included), or null where there is none.</summary>
    string? GetValue(string keyName, string valueName);
}
