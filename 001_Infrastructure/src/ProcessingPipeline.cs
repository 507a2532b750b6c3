/*
 * Processes queued lock requests by building a new list of steps for each request. The steps
 * connect and finish the session, sync time zones and blocklists, read device status, fetch data,
 * send the programming result and wait for the connection. The QueueProcessor base supplies the
 * queue, the results collection and the context. This class supplies the steps, a readable
 * description and id for each item, and failure handling that turns any exception into an error
 * report instead of propagating it.
 */
using JaldaTra.Domain.Blocklists;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Locks;
using JaldaTra.Domain.TimeZones;

internal class ProcessingPipeline : QueueProcessor<LockRequest>
{
    private readonly ILockDeviceSession            lockSession;
    private readonly IDeviceSession                appContext;
    private readonly ILockQueryService          lockCatalog;
    private readonly ILocksProvider             locksProvider;
    private readonly ITimeZonesProvider         timeZonesProvider;
    private readonly IBlocklistsProvider        blocklistsProvider;

    public ProcessingPipeline(ILockDeviceSession lockSession, IDeviceSession appContext, ILockQueryService lockCatalog,
              ILocksProvider locksProvider, ITimeZonesProvider timeZonesProvider,
              IBlocklistsProvider blocklistsProvider, IClientEvents eventSource)
        : base(eventSource)
    {
        this.lockSession        = lockSession;
        this.appContext         = appContext;
        this.lockCatalog        = lockCatalog;
        this.locksProvider      = locksProvider;
        this.timeZonesProvider  = timeZonesProvider;
        this.blocklistsProvider = blocklistsProvider;
    }

    /// <summary>
    /// Every failure is recorded as a programming error keyed by the item's serial number and lock id.
    /// Nothing is rethrown here.
    /// </summary>
    protected override Task HandleFailureAsync(LockRequest item, Exception exception)
    {
        // Connect is called on the lock session before the report is added, on every failure and
        // for any exception type.
        lockSession.Connect();
        results.Add(ErrorReport.CreateFromException(
                        item.Reference,
                        item.OwnerId,
                        exception.ToProgrammingException()));
        return Task.CompletedTask;
    }

    protected override List<IConnectionChecker> CreateSteps(LockRequest input)
    {
        // One PageSource per item, handed to the sync, status and both fetch steps so they work on
        // the same instance; nothing in it carries over to the next item's steps.
        var ops = new PageSource();
        return
        [
            new FinishStep(appContext, Context(), false),
            new LockSession(input, lockSession, appContext, Context(), false),
            new TimeZoneBlocklistSyncOperation(input, ops, lockCatalog, timeZonesProvider, blocklistsProvider),
            new DeviceStatusJob(input, ops, lockSession, appContext, locksProvider, Context()),
            new FetchJob(input, ops, lockSession, appContext, Context()),
            new RetryingFetchJob(input, ops, lockSession, appContext, Context()),
            new SendProgrammingResultStep(input, lockSession, appContext, Context(), locksProvider),
            new FinishSetupStep(input, lockSession, appContext, Context()),
            new WaitForConnectionStep(input, lockSession, appContext, Context())
        ];
    }

    /// <summary>
    /// Falls back to the owner id only when Reference is null, so a null Reference with some
    /// OwnerId yields that Guid's string; an empty Reference is returned as it is.
    /// </summary>
    protected override string DescribeItem(LockRequest input)
        => input.Reference ?? input.OwnerId.ToString();

    protected override Guid? GetItemId(LockRequest input)
        => input.OwnerId;
}
