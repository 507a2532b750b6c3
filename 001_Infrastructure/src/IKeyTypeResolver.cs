using Sydeto.P10if;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;

/// <summary>
/// Maps a fob type to a key type, and to a device type that may be null.
/// </summary>
public interface IKeyTypeResolver
{
    KeyType ResolveKeyType(eFobType fobType);
    ConnectedDeviceType? ResolveDeviceType(eFobType fobType);
}
