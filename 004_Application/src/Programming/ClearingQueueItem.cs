using System;
using JaldaTra.Shared.Locks;

namespace JaldaTra.Application.Programming;

/// <summary>
/// A lock to be cleared, as the clear-locks dialog queues it: the lock's identity and placement
/// and the versions read from the connected lock.
/// </summary>
public sealed class ClearingQueueItem(
    Guid lockId,
    DeviceType lockType,
    string placementName,
    string placementCode,
    string softwareVersion,
    string firmwareVersion,
    string cpldVersion,
    string hardwareVersion,
    DateTime? prodDate,
    bool isUsingNorMemory)
{
    public Guid LockId { get; } = lockId;

    public DeviceType LockType { get; } = lockType;

    public string PlacementName { get; } = placementName;

    public string PlacementCode { get; } = placementCode;

    public string SoftwareVersion { get; } = softwareVersion;

    public string FirmwareVersion { get; } = firmwareVersion;

    public string CpldVersion { get; } = cpldVersion;

    public string HardwareVersion { get; } = hardwareVersion;

    public DateTime? ProdDate { get; } = prodDate;

    public bool IsUsingNorMemory { get; } = isUsingNorMemory;
}
