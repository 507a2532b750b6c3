using Microsoft.Win32;

/// <summary>
/// IRegistryProvider on the Windows registry (Microsoft.Win32.Registry).
/// </summary>
public class RegistryProvider : IRegistryProvider
{
    public string? GetValue(string keyName, string valueName) => Registry.GetValue(keyName, valueName, null) as string;
}
