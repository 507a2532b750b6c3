/*
 * Reads the programming result from the lock session and forwards it to the locks provider.
 * Cancellation is checked once at the start.
 */
using System.Threading;
using System.Threading.Tasks;
using JaldaTra.Domain.Locks;

internal sealed class SendProgrammingResultStep : OperationFactoryBase
{
    private readonly ILocksProvider _locksProvider;
    private readonly ILockDeviceSession _lockSession;

    public SendProgrammingResultStep(LockRequest deviceConfig, ILockDeviceSession lockSession, IDeviceSession appContext, IClientEvents eventSource, ILocksProvider locksProvider)
        : base(deviceConfig, lockSession, appContext, eventSource)
    {
        _locksProvider = locksProvider;
        _lockSession = lockSession;
    }

    protected override async Task RunCoreAsync(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var locksProvider = _locksProvider;
        // The read must finish before the send, because its string is what gets sent. The token is
        // passed to neither call.
        string programmingResult = await _lockSession.ReadResponse();
        // A failing send propagates its exception.
        await locksProvider.SendProgrammingResult(programmingResult);
    }
}
