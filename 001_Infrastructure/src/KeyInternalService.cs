using Sydeto.P10if;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;

public sealed class KeyInternalService : IKeyTypeResolver
{
    /// <summary>
    /// Only the K5 gets its own key type; the K55R and every other value, including unlisted
    /// ones, are key fobs.
    /// </summary>
    public KeyType ResolveKeyType(eFobType eType)
    {
        switch (eType)
        {
            case eFobType.K5: return KeyType.K5Key;
            case eFobType.K55R: return KeyType.KeyFob;
            default: return KeyType.KeyFob;
        }
    }

    /// <summary>
    /// Returns null when a type has no device category, so callers must handle a missing result.
    /// </summary>
    public ConnectedDeviceType? ResolveDeviceType(eFobType eType)
    {
        switch (eType)
        {
            case eFobType.AdminFob: return ConnectedDeviceType.ProgrammingKey;
            case eFobType.K5: return ConnectedDeviceType.K5Key;
            // 006's eFobType names no other fob of the KeyFob's family.
            case eFobType.KeyFob: return ConnectedDeviceType.KeyFob;
            case eFobType.K55R: return ConnectedDeviceType.KeyFob;
            default:
                // The raw value 0x90 (AdminFobErr, the AdminFob's other error space) has no named
                // case but is still sorted as the programming key.
                if ((int)eType == 0x90) return ConnectedDeviceType.ProgrammingKey;
                return null;
        }
    }
}
