using JaldaTra.Application.Blocklists;
using JaldaTra.Application.Common;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.Premises;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Represents a device and all details needed to display its state.
/// </summary>
public sealed record DeviceInformation(
    Guid Id,
    ValuePair? S50DeviceInformation,
    NetworkModuleDescriptor? NetworkModuleInformation,
    ModuleSegment? OnlineModuleInformation,
    bool InUse,
    DisplayDeviceState DisplayDeviceState,
    string? ProductCode,
    string? PlacementCode,
    DeviceType DeviceType,
    string? Name,
    Guid? BlocklistGroupId,
    string? BlocklistGroupName,
    string? PremiseName,
    Guid? PremiseId,
    PremiseIcon? PremiseIcon,
    bool IsCollectAuditTrailsSelected,
    bool IsRemoteOpenEnabled,
    string TimeZone,
    string? StatusText) : IDataEntity
{
    /// <summary>
    /// Gets or sets the unique identifier for this entity.
    /// </summary>
    public Guid Id { get; init; } = Id;

    /// <summary>
    /// Gets or sets information about the S50 device.
    /// </summary>
    public ValuePair? S50DeviceInformation { get; init; } = S50DeviceInformation;

    /// <summary>
    /// Gets or sets information about the network module.
    /// </summary>
    public NetworkModuleDescriptor? NetworkModuleInformation { get; init; } = NetworkModuleInformation;

    /// <summary>
    /// Gets or sets information about the online module.
    /// </summary>
    public ModuleSegment? OnlineModuleInformation { get; init; } = OnlineModuleInformation;

    /// <summary>
    /// Gets or sets whether this device is in use.
    /// </summary>
    public bool InUse { get; init; } = InUse;

    /// <summary>
    /// Gets or sets the display device state of this device.
    /// </summary>
    public DisplayDeviceState DisplayDeviceState { get; init; } = DisplayDeviceState;

    /// <summary>
    /// Gets or sets the product code of this device.
    /// </summary>
    public string? ProductCode { get; init; } = ProductCode;

    /// <summary>
    /// Gets or sets the placement code for this device.
    /// </summary>
    public string? PlacementCode { get; init; } = PlacementCode;

    /// <summary>
    /// Gets or sets the device type for this device.
    /// </summary>
    public DeviceType DeviceType { get; init; } = DeviceType;

    /// <summary>
    /// Gets or sets the name of this device.
    /// </summary>
    public string? Name { get; init; } = Name;

    /// <summary>
    /// Gets the blocklist group identifier that this device currently belongs to.
    /// </summary>
    public Guid? BlocklistGroupId { get; init; } = BlocklistGroupId;

    /// <summary>
    /// Gets the blocklist group name that this device currently belongs to.
    /// </summary>
    public string? BlocklistGroupName { get; init; } = BlocklistGroupName;

    /// <summary>
    /// Gets or sets the name of the premise of this device.
    /// </summary>
    public string? PremiseName { get; init; } = PremiseName;

    /// <summary>
    /// Gets or sets the identifier of the premise of this device.
    /// </summary>
    public Guid? PremiseId { get; init; } = PremiseId;

    /// <summary>
    /// Gets or sets the premise icon.
    /// </summary>
    public PremiseIcon? PremiseIcon { get; init; } = PremiseIcon;

    /// <summary>
    /// Gets or sets whether collecting audit trails is selected for this device.
    /// </summary>
    public bool IsCollectAuditTrailsSelected { get; init; } = IsCollectAuditTrailsSelected;

    /// <summary>
    /// Gets or sets whether remote opening is enabled for this device.
    /// </summary>
    public bool IsRemoteOpenEnabled { get; init; } = IsRemoteOpenEnabled;

    /// <summary>
    /// Gets or sets the time zone of the device.
    /// </summary>
    public string TimeZone { get; init; } = TimeZone;

    /// <summary>
    /// Gets status text of the device.
    /// </summary>
    public string? StatusText { get; init; } = StatusText;

    /// <summary>
    /// Creates device information from a network module.
    /// </summary>
    /// <param name="deviceInformation">Device information being extended.</param>
    /// <param name="networkModule">Network module.</param>
    /// <param name="segments">List of module segments.</param>
    /// <returns>DeviceInformation.</returns>
    public static DeviceInformation CreateFromDeviceSource(
        DeviceInformation deviceInformation,
        NetworkModuleConfig networkModule,
        List<ModuleSegment> segments)
    {
        // A null SerialNumber becomes an empty string, so the descriptor never receives null for it.
        // A serial number of 3 becomes "3".
        var serialNumber = networkModule.SerialNumber?.ToString() ?? string.Empty;

        // Only the network module descriptor is filled. The S50 and online module parts, placement
        // code, blocklist group and premise icon are null. Audit trails and remote open are always
        // false. PremiseId comes from the module's PremiseId and TimeZone from its TimeZoneId.
        // StatusText is derived from the same DisplayState stored in the record, so the two always
        // agree.
        return new DeviceInformation(
            deviceInformation.Id,
            null,
            new NetworkModuleDescriptor(
                serialNumber,
                networkModule.NetworkSettings.UseDhcp,
                networkModule.NetworkSettings.StaticIpAddress,
                networkModule.NetworkSettings.NetworkMask,
                networkModule.NetworkSettings.DefaultGateway,
                networkModule.DnsSettings.IsActive,
                networkModule.DnsSettings.Label,
                networkModule.DnsSettings.Value,
                networkModule.ServerPinningSettings.Identifier,
                networkModule.ServerPinningSettings.PinningMode,
                networkModule.ModuleType,
                networkModule.UpdateTimeFromMidnightInSeconds,
                segments),
            null,
            networkModule.IsInUse,
            networkModule.DisplayState,
            deviceInformation.ProductCode,
            null,
            deviceInformation.DeviceType,
            networkModule.Label,
            null,
            null,
            deviceInformation.PremiseName,
            networkModule.PremiseId,
            null,
            false,
            false,
            networkModule.TimeZoneId,
            LockMappingExtensions.GetStateText(networkModule.DisplayState));
    }

    /// <summary>
    /// Creates device information from a blocklisted device.
    /// </summary>
    /// <param name="deviceInformation">Device information being extended.</param>
    /// <param name="device">Blocklisted device.</param>
    /// <param name="premise">Premise of the device.</param>
    /// <param name="blocklistGroup">Blocklist group.</param>
    /// <returns>DeviceInformation.</returns>
    public static DeviceInformation CreateFromBlocklistDevice(
        DeviceInformation deviceInformation,
        LockedDevice device,
        PremiseSnapshot premise,
        BlocklistGroup? blocklistGroup)
    {
        // Description fills both the S50 value pair and the placement code. IsVisible sets the
        // audit-trail flag, and remote open is always false. When blocklistGroup is null, the
        // group id and name are both null.
        return new DeviceInformation(
            deviceInformation.Id,
            new ValuePair(device.Description, device.CylinderExtension),
            null,
            null,
            device.IsSelected,
            device.DisplayState,
            device.Cylinder,
            device.Description,
            device.Kind,
            device.Label,
            blocklistGroup?.Id,
            blocklistGroup?.Name,
            premise.Name,
            premise.Id,
            premise.Type.Icon,
            device.IsVisible,
            false,
            device.TimeZoneId,
            LockMappingExtensions.GetStateText(device.DisplayState));
    }

    /// <summary>
    /// Creates device information from an online module.
    /// </summary>
    /// <param name="deviceInformation">Device information being extended.</param>
    /// <param name="module">Online module.</param>
    /// <param name="premises">List of premises.</param>
    /// <param name="blocklistGroup">Blocklist group.</param>
    /// <returns>DeviceInformation.</returns>
    public static DeviceInformation CreateFromModuleSource(
        DeviceInformation deviceInformation,
        OnlineModuleSnapshot module,
        List<PremiseSnapshot> premises,
        BlocklistGroup? blocklistGroup)
    {
        // Single throws InvalidOperationException when no premise, or more than one, has the id in
        // LockBasis.Id. The premises list must therefore hold exactly one snapshot per id, and the
        // same rule applies to every entry below.
        var premise = premises.Single(item => item.Id == module.LockBasis.Id);

        // InUse comes from IsOnline, Name from Location and TimeZone from Code. The record's
        // premise is the one matched to LockBasis, which may differ from the entry premises.
        return new DeviceInformation(
            deviceInformation.Id,
            null,
            null,
            new ModuleSegment(
                module.Identifier,
                module.Location,
                module.DeviceName,
                module.Schedule,
                module.Label,
                module.Entries.Select(entry =>
                {
                    // Each entry needs its own premise, found by ObserverId. ToList runs these
                    // lookups inside this call, so a missing premise fails here and not when the
                    // entries are read later. Each lookup scans the whole list, so 10 entries and
                    // 50 premises make up to 500 comparisons.
                    var entryPremise = premises.Single(item => item.Id == entry.ObserverId);

                    // The per-entry remote-open flag is true only when the entry's AccessTypes
                    // contains RemoteOpen. It does not change the record's IsRemoteOpenEnabled,
                    // which this factory always sets to false.
                    return new DeviceRelayKey(
                        entry.Revision,
                        entry.Holder,
                        entry.Tag,
                        entry.ObserverId,
                        entryPremise.Type.Icon,
                        entryPremise.Name,
                        entry.Mode,
                        entry.AccessTypes.Contains(AccessType.Remote));
                }).ToList(),
                module.QueueLength),
            module.IsOnline,
            module.DisplayState,
            deviceInformation.ProductCode,
            null,
            module.Kind,
            module.Location,
            blocklistGroup?.Id,
            blocklistGroup?.Name,
            premise.Name,
            premise.Id,
            premise.Type.Icon,
            module.IsActive,
            false,
            module.Code,
            LockMappingExtensions.GetStateText(module.DisplayState));
    }
}
