using JaldaTra.Shared.Locks;

namespace JaldaTra.Application.Devices;

/// <summary>
/// A device as device programming reads it, whatever its kind (an S50 lock, an online module).
/// Written for the first commit's callers (ILockQueryService, DeviceGateway,
/// LockProgrammingService), which use it but did not declare it, with the members they read.
/// </summary>
public interface IDevice
{
    Guid Id { get; }

    Guid VersionId { get; }

    string Name { get; }

    string Placement { get; }

    DeviceStatus Status { get; }

    DeviceType Type { get; }

    string SerialNumber { get; }

    string TimeZoneId { get; }

    WorkType WorkType { get; }

    string Cylinder { get; }

    bool IsProgrammed { get; }

    bool IsCurrentlyReadyForProgramming { get; }
}
