using System.Threading;
using System.Threading.Tasks;
using JaldaTra.Domain.Locks;

internal sealed class SendProgrammingResultStep : OperationFactoryBase
{
    private readonly ILocksProvider _locksProvider;
    private readonly ILockDeviceSession _cacheOptions;

    public SendProgrammingResultStep(LockRequest deviceConfig, ILockDeviceSession cacheOptions, IDeviceSession appContext, IClientEvents eventSource, ILocksProvider locksProvider)
        : base(deviceConfig, cacheOptions, appContext, eventSource)
    {
        _locksProvider = locksProvider;
        _cacheOptions = cacheOptions;
    }

    protected override async Task RunCoreAsync(CancellationToken cancellationToken)
    {
        // Checked once up front; the token is not passed on, so the read and send are not
        // cancelled.
        cancellationToken.ThrowIfCancellationRequested();
        var locksProvider = _locksProvider;
        string programmingResult = await _cacheOptions.ReadResponse();
        // A failing send propagates its exception.
        await locksProvider.SendProgrammingResult(programmingResult);
    }
}
