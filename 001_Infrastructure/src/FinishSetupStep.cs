/*
 * Ends setup by connecting the lock session, closing it, and then raising the
 * network-module-tasks-completed event. It runs synchronously and returns an already completed
 * task, so the cancellation token is never checked.
 */
using System.Threading;
using System.Threading.Tasks;

internal sealed class FinishSetupStep : OperationFactoryBase
{
    private readonly ILockDeviceSession _lockSession;
    private readonly IClientEvents _eventSource;

    public FinishSetupStep(LockRequest deviceConfig, ILockDeviceSession lockSession, IDeviceSession appContext, IClientEvents eventSource)
        : base(deviceConfig, lockSession, appContext, eventSource)
    {
        _lockSession = lockSession;
        _eventSource = eventSource;
    }

    protected override Task RunCoreAsync(CancellationToken cancellationToken)
    {
        _lockSession.Connect();
        _lockSession.Close();
        _eventSource.OnNetworkModuleTasksCompleted();
        return Task.CompletedTask;
    }
}
