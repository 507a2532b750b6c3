/// <summary>
/// Base service that chooses the fallback step from the application state.
/// </summary>
public abstract class OperationFactoryBase : AsyncServiceBase
{
    private readonly LockRequest config;
    private readonly ILockDeviceSession lockSession;
    private readonly IDeviceSession appContext;
    private readonly IClientEvents events;

    protected OperationFactoryBase(
        LockRequest config,
        ILockDeviceSession lockSession,
        IDeviceSession appContext,
        IClientEvents events)
        : base(null)
    {
        this.config = config;
        this.lockSession = lockSession;
        this.appContext = appContext;
        this.events = events;
    }

    /// <summary>
    /// Returns the finishing step or a lock session, resetting first when the cache requires it.
    /// </summary>
    protected override IConnectionChecker GetFallback()
    {
        // Without a connected programming key the run ends with FinishStep, and the session is
        // neither checked nor reset.
        if (!appContext.IsPrepared)
            return new FinishStep(appContext, events, true);

        // Reset runs before the LockSession is built, so the session starts after the reset
        // whenever the device session is not authenticated.
        if (!lockSession.IsBusy())
            Reset();

        return new LockSession(config, lockSession, appContext, events, true);
    }
}
