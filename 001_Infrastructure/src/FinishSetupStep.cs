using System.Threading;
using System.Threading.Tasks;

internal sealed class FinishSetupStep : OperationFactoryBase
{
    private readonly IDeviceSession2 _cacheOptions;
    private readonly IClientEvents _eventSource;

    public FinishSetupStep(LockRequest deviceConfig, IDeviceSession2 cacheOptions, IDeviceSession appContext, IClientEvents eventSource)
        : base(deviceConfig, cacheOptions, appContext, eventSource)
    {
        _cacheOptions = cacheOptions;
        _eventSource = eventSource;
    }

    protected override Task<bool> RunCoreAsync(CancellationToken cancellationToken)
    {
        // Mark setup complete before saving, so the saved options include completion.
        _cacheOptions.CompleteSetup();
        _cacheOptions.Save();
        // Raised only after Save returns.
        _eventSource.RaiseSetupFinished();
        return Task.FromResult(true);
    }
}
