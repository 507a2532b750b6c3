using System;
using JaldaTra.Shared.Locks;

namespace JaldaTra.Application.Programming;

/// <summary>
/// The lock touching the programming key as the clear-locks dialog reads it: its record (id, type,
/// placement) and the versions, production date and memory kind read from the lock itself.
/// Handed out by ILockProgrammingManager.GetLockInformationAsync.
/// </summary>
public sealed class ConnectedLockInformation(
    Guid lockId,
    DeviceType lockType,
    string placementName,
    string placementCode,
    string currentSoftwareVersion,
    string currentFirmwareVersion,
    string currentCpldVersion,
    string currentHardwareVersion,
    DateTime? prodDate,
    bool isUsingNorMemory)
{
    public Guid LockId { get; } = lockId;

    public DeviceType LockType { get; } = lockType;

    public string PlacementName { get; } = placementName;

    public string PlacementCode { get; } = placementCode;

    public string CurrentSoftwareVersion { get; } = currentSoftwareVersion;

    public string CurrentFirmwareVersion { get; } = currentFirmwareVersion;

    public string CurrentCpldVersion { get; } = currentCpldVersion;

    public string CurrentHardwareVersion { get; } = currentHardwareVersion;

    public DateTime? ProdDate { get; } = prodDate;

    public bool IsUsingNorMemory { get; } = isUsingNorMemory;
}
