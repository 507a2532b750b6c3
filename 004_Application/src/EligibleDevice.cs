/*
 * Immutable record of one device linked to a lock, holding its placement, site, type, label,
 * address and active flag. Every value is set once in the constructor and read through get-only
 * properties.
 */
using JaldaTra.Shared.Locks;

public class EligibleDevice
{
    /// <summary>
    /// Argument order differs from the property order: address comes fourth and siteId fifth, so
    /// positional callers must follow this signature.
    /// </summary>
    public EligibleDevice(Guid lockId, Guid deviceId, string placementName, string placementCode, string address, Guid siteId, string description
                    , DeviceType deviceType, string label, bool isActive)
    {
        LockId = lockId;
        DeviceId = deviceId;
        PlacementName = placementName;
        PlacementCode = placementCode;
        DeviceType = deviceType;
        SiteId = siteId;
        Description = description;
        Label = label;
        Address = address;
        IsActive = isActive;
    }

    public Guid LockId { get; }

    public Guid DeviceId { get; }

    public string PlacementName { get; }

    public string PlacementCode { get; }

    public DeviceType DeviceType { get; }

    /// <summary>
    /// Returns the placement data as a single string.
    /// </summary>
    public string DisplayName => LockNameMapper.MapPlacementCodeAndNameToString(PlacementCode, PlacementName);

    public Guid SiteId { get; }

    public string Description { get; }

    public string Label { get; }

    public string Address { get; }

    public bool IsActive { get; }
}
