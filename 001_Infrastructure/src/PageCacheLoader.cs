/*
 * Builds, for each queued lock request, the ordered steps the base queue processor runs, and stops
 * the processor when one fails.
 */
using JaldaTra.Domain.Locks;

internal class PageCacheLoader(
    ILockDeviceSession logger,
    ILockQueryService p10ManagerProvider,
    ILocksProvider locksProvider,
    IDeviceSession idCardSoundService,
    IClientEvents cancellationRegistry
) : QueueProcessor<LockRequest>(cancellationRegistry)
{
    protected override List<IConnectionChecker> CreateSteps(LockRequest config)
    {
        // A new instance is made on each call, so the time zone sync and programming steps of one
        // request share it and separate requests never do.
        var pageSource = new PageSource();

        return
        [
            new DeviceStateOperation(config, logger, Context()), new S50LockSync(config, logger, locksProvider),
            new TimeZoneBlocklistSyncOperation(config, pageSource, p10ManagerProvider, null!, null!),
            new ProgrammingFlow(config, pageSource, logger, locksProvider, Context()),
            new FinishSetupStep(config, logger, idCardSoundService, Context())
        ];
    }

    protected override Task HandleFailureAsync(LockRequest config, Exception exception)
    {
        // Clears the running flag before rethrowing, so the failure still propagates.
        IsRunning = false;
        throw exception;
    }
}
