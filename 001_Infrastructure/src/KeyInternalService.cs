using Sydeto.P10if;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;

public sealed class KeyInternalService : IKeyTypeResolver
{
    /// <summary>
    /// Only the K5 iFob and the S10 key get their own key type; every other value, including
    /// unlisted ones, falls back to K10.
    /// </summary>
    public KeyType ResolveKeyType(eFobType eType)
    {
        switch (eType)
        {
            case eFobType.toF_TYPE_K5_IFOB: return KeyType.K5;
            case eFobType.toF_TYPE_S10_KEY: return KeyType.S10PlusSX;
            default: return KeyType.K10;
        }
    }

    /// <summary>
    /// Returns null when a type has no device category, so callers must handle a missing result.
    /// </summary>
    public ConnectedDeviceType? ResolveDeviceType(eFobType eType)
    {
        switch (eType)
        {
            case eFobType.toF_TYPE_I3_IFOB: return ConnectedDeviceType.Key3;
            case eFobType.toF_TYPE_K5_IFOB: return ConnectedDeviceType.Key5;
            case eFobType.toF_TYPE_K10_IFOB:
            case eFobType.toF_TYPE_K10HS_IFOB:
            case eFobType.toF_TYPE_K10PLUS_IFOB:
            case eFobType.toF_TYPE_K10PLUSHS_IFOB:
            case eFobType.toF_TYPE_K10PLUSHA_IFOB:
            case eFobType.toF_TYPE_K15_IFOB:
            case eFobType.toF_TYPE_K25_IFOB:
            case eFobType.toF_TYPE_S10_IFOB: return ConnectedDeviceType.Key10;
            case eFobType.toF_TYPE_S10_KEY: return ConnectedDeviceType.K10Compatible;
            default:
                // The raw value 0x90 has no named case but is still sorted as Key3.
                if ((int)eType == 0x90) return ConnectedDeviceType.Key3;
                return null;
        }
    }
}
