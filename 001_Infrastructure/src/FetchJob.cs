/*
 * Sends the connect download location to the lock session, but only under a threshold.
 */
using System.Threading;
using System.Threading.Tasks;

internal sealed class FetchJob : OperationFactoryBase
{
    private PageSource _pageSource;
    private readonly ILockDeviceSession _lockSession;

    public FetchJob(LockRequest deviceConfig, PageSource pageSource, ILockDeviceSession lockSession, IDeviceSession appContext, IClientEvents eventSource) : base(deviceConfig, lockSession, appContext, eventSource)
    {
        _pageSource = pageSource;
        _lockSession = lockSession;
    }

    protected override async Task RunCoreAsync(CancellationToken cancellationToken)
    {
        // Sends only while ErrorCount is below GetConnectVersion. With 2 and 3 it sends; with 3
        // and 3 it does nothing. A null location is sent as an empty string.
        if (_lockSession.ErrorCount < _pageSource.GetConnectVersion())
        {
            cancellationToken.ThrowIfCancellationRequested();
            await _lockSession.SendCommand(_pageSource.GetConnectDownloadLocation() ?? string.Empty);
        }
    }
}
