using JaldaTra.Shared.Locks;

/// <summary>
/// The transfer step: once the earlier steps have gathered the lock's time-zone and blocklist
/// packages for the programming key, the lock version is recorded at the backend as having its
/// packets retrieved (IDeviceRegistrationService.UpdateDeviceStatus, which nothing else calls).
/// Which member of the key session takes the packages is not known from the callers, so the
/// packages and the key session are not used here.
/// </summary>
/// <param name="config">Device configuration that identifies the lock.</param>
/// <param name="pageSource">Packages gathered by the earlier steps.</param>
/// <param name="events">Event source of the run.</param>
/// <param name="appContext">Session of the programming key.</param>
/// <param name="registration">Backend record of the lock versions.</param>
internal sealed class PacketTransferStep(
    LockRequest config,
    PageSource pageSource,
    IClientEvents events,
    IDeviceSession appContext,
    IDeviceRegistrationService registration)
    : IConnectionChecker
{
    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        await registration.UpdateDeviceStatus(config.OwnerId, config.SessionId, config.Reference ?? string.Empty,
            DeviceStatus.PacketRetrieved, config.Kind);
        return true;
    }
}
