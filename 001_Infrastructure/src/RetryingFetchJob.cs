/*
 * Sends the gateway firmware location and then the keypad firmware location to the lock session,
 * as two separate commands.
 */
using System.Threading;
using System.Threading.Tasks;

internal sealed class RetryingFetchJob : OperationFactoryBase
{
    private PageSource _pageSource;
    private readonly ILockDeviceSession _lockSession;

    public RetryingFetchJob(LockRequest deviceConfig, PageSource pageSource, ILockDeviceSession lockSession, IDeviceSession appContext, IClientEvents eventSource) : base(deviceConfig, lockSession, appContext, eventSource)
    {
        _pageSource = pageSource;
        _lockSession = lockSession;
    }

    protected override async Task RunCoreAsync(CancellationToken cancellationToken)
    {
        // Both sends depend on ErrorCount being below GetGatewayVersion. With 1 and 2 both are
        // sent; with 2 and 2 neither is. Null locations become empty strings.
        if (_lockSession.ErrorCount < _pageSource.GetGatewayVersion())
        {
            cancellationToken.ThrowIfCancellationRequested();
            await _lockSession.SendCommand(_pageSource.GetGatewayFirmwareLocation() ?? string.Empty);
            // Cancelling here keeps the gateway command but skips the keypad one.
            cancellationToken.ThrowIfCancellationRequested();
            await _lockSession.SendCommand(_pageSource.GetKeypadFirmwareLocation() ?? string.Empty);
        }
    }
}
