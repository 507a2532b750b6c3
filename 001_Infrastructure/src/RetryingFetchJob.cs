using System.Threading;
using System.Threading.Tasks;

internal sealed class RetryingFetchJob : OperationFactoryBase
{
    private PageSource _pageSource;
    private readonly CacheOptions _cacheOptions;

    public RetryingFetchJob(DeviceConfig deviceConfig, PageSource pageSource, CacheOptions cacheOptions, AppContext2 appContext, EventSourceBase eventSource) : base(deviceConfig, cacheOptions, appContext, eventSource)
    {
        _pageSource = pageSource;
        _cacheOptions = cacheOptions;
    }

    protected override async Task RunCoreAsync(CancellationToken cancellationToken)
    {
        if (_cacheOptions.GetGatewayVersion() < _pageSource.GetGatewayVersion())
        {
            cancellationToken.ThrowIfCancellationRequested();
            await _cacheOptions.DownloadAsync(_pageSource.GetGatewayFirmwareLocation() ?? string.Empty);
            cancellationToken.ThrowIfCancellationRequested();
            await _cacheOptions.DownloadAsync(_pageSource.GetKeypadFirmwareLocation() ?? string.Empty);
        }
    }
}
