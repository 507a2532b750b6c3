/*
 * Read-only description of a lock, built from constructor parameters, with a display name derived
 * from its placement code and placement name.
 */
using JaldaTra.Shared.Locks;

public class LockDescriptor(
    Guid id,
    string placementName,
    string placementCode,
    string label,
    Guid groupId,
    string serialNumber,
    DeviceType deviceType,
    string version,
    bool isEnabled)
{
    public Guid Id => id;
    public string PlacementName => placementName;
    public string PlacementCode => placementCode;
    public string Label => label;
    public Guid GroupId => groupId;
    public string SerialNumber => serialNumber;
    public DeviceType DeviceType => deviceType;
    public string Version => version;

    /// <summary>
    /// The mapper recomputes this on every read; nothing is cached.
    /// </summary>
    public string DisplayName => LockNameMapper.MapPlacementCodeAndNameToString(PlacementCode, PlacementName);
    public bool IsEnabled => isEnabled;
}
