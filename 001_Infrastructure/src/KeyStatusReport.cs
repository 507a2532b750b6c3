using JaldaTra.Shared;
using JaldaTra.Shared.Keys;

/// <summary>
/// A connected key whose type does not fit the programming under way: its key type, the device
/// type expected for it and its serial number (none for a blank key).
/// </summary>
public record KeyStatusReport(KeyType KeyType, ConnectedDeviceType DeviceType, string? SerialNumber);
