namespace JaldaTra.Application.Devices;

/// <summary>
/// A device as device programming reads it, whatever its kind (an S50 lock, an online module).
/// Written for the first commit's callers (ILockQueryService, DeviceGateway,
/// LockProgrammingService), which use it but did not declare it, with the members they read.
/// </summary>
public interface IDevice
{
    string Cylinder { get; }

    bool IsProgrammed { get; }

    bool IsCurrentlyReadyForProgramming { get; }
}
