using System.Threading;
using System.Threading.Tasks;

internal sealed class FinishSetupStep : OperationFactoryBase
{
    private readonly ILockDeviceSession _cacheOptions;
    private readonly IClientEvents _eventSource;

    public FinishSetupStep(LockRequest deviceConfig, ILockDeviceSession cacheOptions, IDeviceSession appContext, IClientEvents eventSource)
        : base(deviceConfig, cacheOptions, appContext, eventSource)
    {
        _cacheOptions = cacheOptions;
        _eventSource = eventSource;
    }

    protected override Task RunCoreAsync(CancellationToken cancellationToken)
    {
        // Mark setup complete before saving, so the saved options include completion.
        _cacheOptions.Connect();
        _cacheOptions.Close();
        // Raised only after Save returns.
        _eventSource.OnNetworkModuleTasksCompleted();
        return Task.CompletedTask;
    }
}
