/*
 * Waits until the lock session raises SessionStarted, or returns at once if it is already
 * authenticated. Cancelling the token ends the wait with an exception. The handler is attached
 * before the online-device-detected event is raised, so a session start that event triggers is not
 * missed. The finally block detaches it on every exit.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

internal sealed class WaitForConnectionStep : OperationFactoryBase
{
    private readonly TaskCompletionSource<bool> _connectionSource;
    private readonly IClientEvents _eventSource;
    private readonly ILockDeviceSession _lockSession;
    private readonly LockRequest _deviceConfig;

    public WaitForConnectionStep(LockRequest deviceConfig, ILockDeviceSession lockSession, IDeviceSession appContext, IClientEvents eventSource)
        : base(deviceConfig, lockSession, appContext, eventSource)
    {
        _connectionSource = new TaskCompletionSource<bool>();
        _eventSource = eventSource;
        _lockSession = lockSession;
        _deviceConfig = deviceConfig;
    }

    protected override async Task RunCoreAsync(CancellationToken cancellationToken)
    {
        if (_lockSession.IsAuthenticated)
        {
            return;
        }

        _lockSession.SessionStarted += OnDeviceConnected;
        try
        {
            _eventSource.OnOnlineDeviceDetected(_deviceConfig);
            await _connectionSource.Task.WaitAsync(cancellationToken);
        }
        finally
        {
            _lockSession.SessionStarted -= OnDeviceConnected;
        }
    }

    private void OnDeviceConnected(object sender, EventArgs e)
    {
        // TrySetResult ignores repeated events. The source is never reset, so a later run on this
        // instance after completion returns immediately.
        _connectionSource.TrySetResult(true);
    }
}
