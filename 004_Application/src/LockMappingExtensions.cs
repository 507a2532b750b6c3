/*
 * Converts domain-layer DTOs for locks, devices, packets and cylinders into application-layer
 * records, mostly as extension methods. Display states are derived by passing a status and work
 * type to DeviceMappers.ToDisplayState, and GetStateText turns a display state into the matching
 * SharedStrings text. The lock and device mappers take high-security and hybrid flags from the
 * caller and pass them into the resulting LockDevice. Premises are rebuilt as LockPremise from
 * their id and name wherever a record needs one.
 */
using JaldaTra.Domain.Locks.Get;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using CylinderDto = JaldaTra.Domain.Locks.Cylinder.Get.CylinderDto;
using DeviceWithNewestVersionDto = JaldaTra.Domain.Locks.Device.Get.DeviceWithNewestVersionDto;
using DisplayDeviceState = JaldaTra.Application.Locks.Mappers.DisplayDeviceState;
using LockDevice = JaldaTra.Application.Locks.LockDevice;
using LockPremise = JaldaTra.Application.Locks.LockPremise;
using LockWithDetails = JaldaTra.Application.Locks.LockWithDetails;
using ProgrammingValidations = JaldaTra.Domain.Locks.ProgrammingValidations;
using S50LockDto = JaldaTra.Domain.Locks.Create.S50LockDto;
using S50LockVersionDto = JaldaTra.Domain.Locks.Create.S50LockVersionDto;

public static class LockMappingExtensions
{
    public static WorkRecord MapPacket(this PacketDto domainDto)
    {
        // Fields are handed over in constructor order with no checks or conversions.
        return new WorkRecord(domainDto.PacketData,
            domainDto.VersionId,
            domainDto.WorkType,
            domainDto.BlockListValue);
    }

    public static PacketData MapPacketData(this PacketDataDto domainDto)
    {
        // Flattens the nested PacketContent fields in among the top-level DTO fields, in the order
        // the PacketData constructor expects.
        return new PacketData(domainDto.VersionId,
            domainDto.SerialNumber,
            domainDto.Version,
            domainDto.IsHardPacketRequired,
            domainDto.WorkType,
            domainDto.WorkId,
            domainDto.PacketContent.TaskType,
            domainDto.PacketContent.AccessRights,
            domainDto.PacketContent.LockOptions,
            domainDto.VersionTimeStamp,
            domainDto.PacketContent.TimeProfiles,
            (short)domainDto.BlockListValue,
            domainDto.PacketContent.Relays,
            domainDto.PacketContent.WinBlob,
            domainDto.RelayPacketVersion,
            domainDto.PacketContent.LocalTimeOffset);
    }

    /// <summary>
    /// Builds the lock record and its device from the single newest version. The two caller flags
    /// go into both the device and the lock record.
    /// </summary>
    public static LockedDevice MapS50Lock(this S50LockDto dto, bool isHighSecurity, bool isHybrid)
    {
        // Single throws InvalidOperationException when no version, or more than one version, is
        // marked newest, so an S50 lock must have exactly one newest version.
        var version = dto.Device.Versions.Single(v => v.IsNewest);
        var isReadyForProgramming = ProgrammingValidations.IsReadyForProgramming(version.State);
        // This one premise instance is shared by the device and the lock record.
        var premise = new LockPremise(dto.Premise.Id, dto.Premise.Name);
        // The all-planned flag is true only when every version is Planned. Because Single has
        // already required at least one version, an empty list never reaches it. For example,
        // versions [Planned (newest), Programmed] give false. The device type is fixed to S50, and
        // the device state comes from the newest version rather than from the device.
        return new LockedDevice(
            dto.Id,
            version.Id,
            version.GetDisplayState(),
            dto.Name,
            dto.Placement,
            new LockDevice(dto.Device.Id, dto.Device.Cylinder, dto.Device.CylinderExtension, dto.Device.BlocklistId,
                dto.Device.ProgrammedBlocklistVersion, dto.Device.SerialNumber, dto.Device.SoftwareVersion, version.State,
                dto.Device.TimeZoneId, LockDeviceType.S50, version.WorkType, premise,
                isHighSecurity, isHybrid),
            dto.InUse,
            premise,
            version.IsAuditTrailCollected,
            version.IsNetworkModuleAuditTrailsSaved,
            dto.Device.Versions.All(lv => lv.State == DeviceStatus.Planned),
            version.IsOnlineOpeningRequired,
            isReadyForProgramming,
            version.IsProgrammed,
            isHybrid);
    }

    /// <summary>
    /// True when the access types include AccessType.Calendar; no other access type counts.
    /// MapLockWithDetails passes the result on as the lock's hasRemoteOpen flag.
    /// </summary>
    public static bool HasCalendarAccess(LockDto dto)
    {
        return dto.AccessTypes.Contains(AccessType.Calendar);
    }

    public static LockTaskHolder MapLockTask(this LockTaskDto dto)
    {
        // Only the task type is carried over.
        return new LockTaskHolder(dto.Type);
    }

    /// <summary>
    /// The high-security and hybrid cylinder flags are passed through unchanged to the device.
    /// </summary>
    public static LockDevice MapLockDevice(this DeviceDto dto, bool isHighSecurity, bool isHybrid)
    {
        return new LockDevice(dto.Id, dto.Cylinder, dto.CylinderExtension, dto.BlocklistId, dto.ProgrammedBlocklistVersion,
            dto.SerialNumber, dto.SoftwareVersion, dto.Status, dto.TimeZoneId, dto.Type, dto.WorkType, dto.ToPremise(),
            isHighSecurity, isHybrid);
    }

    public static string GetStateText(this DisplayDeviceState displayState)
    {
        // Each of the twelve listed states maps to its SharedStrings text. Any other value, such
        // as an integer cast to the enum, throws ArgumentException naming that value.
        return displayState switch
        {
            DisplayDeviceState.Draft                     => SharedStrings.Draft,
            DisplayDeviceState.ProgrammingPrepared       => SharedStrings.ProgrammingPrepared,
            DisplayDeviceState.ProgrammingPending        => SharedStrings.ProgrammingPending,
            DisplayDeviceState.ProgrammingIncomplete     => SharedStrings.ProgrammingIncomplete,
            DisplayDeviceState.Programmed                => SharedStrings.Programmed,
            DisplayDeviceState.ChangesPlanned            => SharedStrings.ChangesPlanned,
            DisplayDeviceState.ClearingPlanned           => SharedStrings.ClearingPlanned,
            DisplayDeviceState.ClearingPrepared          => SharedStrings.ClearingPrepared,
            DisplayDeviceState.ClearingPending           => SharedStrings.ClearingPending,
            DisplayDeviceState.ClearingIncomplete        => SharedStrings.ClearingIncomplete,
            DisplayDeviceState.NotConnected              => SharedStrings.NotConnected,
            DisplayDeviceState.Connected                 => SharedStrings.Connected,
            _                                            => throw new ArgumentException($"ProgrammingState {displayState} not implemented")
        };
    }

    public static DeviceWithNewestVersion MapDeviceWithNewestVersion(this DeviceWithNewestVersionDto dto)
    {
        // Version id, state and work type all come from NewestVersion, so NewestVersion and
        // Premise must be non-null.
        return new DeviceWithNewestVersion(
            dto.BlocklistId,
            dto.Cylinder,
            dto.Id,
            dto.Name,
            dto.NewestVersion.Id,
            dto.NewestVersion.State,
            dto.NewestVersion.WorkType,
            dto.GetDisplayState(),
            dto.SerialNumber,
            dto.PlacementCode,
            new LockPremise(dto.Premise.Id, dto.Premise.Name),
            dto.Type);
    }

    internal static TagCollection MapCylinder(this CylinderDto dto)
    {
        // Only the options and the cylinder type are carried over.
        return new TagCollection(dto.Options, dto.Type);
    }

    private static DisplayDeviceState GetDisplayState(this DeviceWithNewestVersionDto dto)
    {
        // Uses the newest version's state and work type. The LockDto overload uses the device
        // status instead, and the S50 overload uses a given version.
        return DeviceMappers.ToDisplayState(dto.NewestVersion.State, dto.NewestVersion.WorkType);
    }

    private static DisplayDeviceState GetDisplayState(this LockDto dto)
    {
        // Dereferences Device without a check, so callers must ensure it is non-null, as
        // MapLockWithDetails does.
        return DeviceMappers.ToDisplayState(dto.Device.Status, dto.Device.WorkType);
    }

    private static LockPremise ToPremise(this DeviceDto dto)
    {
        // Assumes the device's Premise is non-null.
        return new LockPremise(dto.Premise.Id, dto.Premise.Name);
    }

    private static DisplayDeviceState GetDisplayState(this S50LockVersionDto version)
    {
        return DeviceMappers.ToDisplayState(version.State, version.WorkType);
    }

    public static LockWithDetails MapLockWithDetails(this LockDto dto, bool isHighSecurity, bool isHybrid)
    {
        // The type the record carries is kept, whatever the cylinder flags say.
        var type = dto.Type;
        // A lock without a device gets a null status here and a null device below, instead of
        // failing in GetDisplayState.
        DisplayDeviceState? status = dto.Device == null ? null : dto.GetDisplayState();
        // The final argument is the calendar-access result, which becomes the lock's remote-open
        // flag.
        return new LockWithDetails(
            dto.Id,
            dto.Name,
            dto.PlacementCode,
            type,
            dto.InUse,
            dto.CreatedAt,
            dto.CreatedBy,
            dto.ModifiedAt,
            dto.ModifiedBy,
            new LockPremise(dto.Premise.Id, dto.Premise.Name),
            dto.AccessTypes,
            dto.Device?.MapLockDevice(isHighSecurity, isHybrid),
            status,
            HasCalendarAccess(dto));
    }

    public static LockSummary MapLockSummary(this LockDto dto)
    {
        // The serial number is null when the lock has no device. Premise must be present.
        return new LockSummary(dto.Id, dto.Name, dto.PlacementCode, dto.Premise.Id, dto.Device?.SerialNumber);
    }
}
