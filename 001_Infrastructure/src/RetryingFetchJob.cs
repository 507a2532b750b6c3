using System.Threading;
using System.Threading.Tasks;

internal sealed class RetryingFetchJob : OperationFactoryBase
{
    private PageSource _pageSource;
    private readonly ILockDeviceSession _cacheOptions;

    public RetryingFetchJob(LockRequest deviceConfig, PageSource pageSource, ILockDeviceSession cacheOptions, IDeviceSession appContext, IClientEvents eventSource) : base(deviceConfig, cacheOptions, appContext, eventSource)
    {
        _pageSource = pageSource;
        _cacheOptions = cacheOptions;
    }

    protected override async Task RunCoreAsync(CancellationToken cancellationToken)
    {
        if (_cacheOptions.ErrorCount < _pageSource.GetGatewayVersion())
        {
            cancellationToken.ThrowIfCancellationRequested();
            await _cacheOptions.SendCommand(_pageSource.GetGatewayFirmwareLocation() ?? string.Empty);
            cancellationToken.ThrowIfCancellationRequested();
            await _cacheOptions.SendCommand(_pageSource.GetKeypadFirmwareLocation() ?? string.Empty);
        }
    }
}
