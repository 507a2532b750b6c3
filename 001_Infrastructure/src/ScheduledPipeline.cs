/*
 * Processes queued lock requests in a scheduled run. Each request gets a short step list that
 * checks a time-of-day expiry, syncs time zones and blocklists, and transfers packets. Once the
 * queue has been processed, the run waits until the optional scheduled time has passed, then
 * clears IsRunning and signals completion on the context. Command-send failures keep their own
 * exception in the error report, while other failures are converted to programming errors.
 */
using JaldaTra.Domain.Blocklists;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.TimeZones;

internal class ScheduledPipeline : QueueProcessor<LockRequest>
{
    private readonly ILockDeviceSession     lockSession;
    private readonly ILockQueryService   lockCatalog;
    private readonly IDeviceSession         appContext;
    private readonly ITimeZonesProvider  timeZonesProvider;
    private readonly IBlocklistsProvider blocklistsProvider;
    private readonly IDeviceRegistrationService pageIndex;
    /// <summary>
    /// When null, ProcessQueueAsync skips the wait after processing and TimeOfDayExpiry is built
    /// with null.
    /// </summary>
    private          TimeSpan?           scheduledTime;

    public ScheduledPipeline(ILockDeviceSession lockSession, IDeviceSession appContext, ILockQueryService lockCatalog,
              IDeviceRegistrationService pageIndex, ITimeZonesProvider timeZonesProvider, IBlocklistsProvider blocklistsProvider,
              IClientEvents eventSource)
        : base(eventSource)
    {
        this.lockCatalog        = lockCatalog;
        this.lockSession        = lockSession;
        this.appContext         = appContext;
        this.timeZonesProvider  = timeZonesProvider;
        this.blocklistsProvider = blocklistsProvider;
        this.pageIndex          = pageIndex;
    }

    public override async Task ProcessQueueAsync()
    {
        // An empty queue still signals the end of the run on the context but never sets the running
        // flag.
        if (pending.IsEmpty)
        {
            Context().OnOnlineDeviceCompleted();
            return;
        }

        IsRunning = true;
        // Cancellation is reset before its token is read, so ProcessAsync receives the token from
        // the reset state.
        ResetCancellation();
        await ProcessAsync(cancellation.Token);

        // Loops while scheduledTime is later than the current time of day minus one second. For
        // example, with 10:00:00 scheduled it keeps looping at 10:00:00.5 and exits at 10:00:01.
        while (scheduledTime.HasValue && scheduledTime.Value > DateTime.Now.AddSeconds(-1).TimeOfDay)
        {
        }

        IsRunning = false;
        Context().OnOnlineDeviceCompleted();
    }

    protected override Task HandleFailureAsync(LockRequest item, Exception exception)
    {
        if (exception is SendCommandException sendCommandException)
        {
            results.Add(ErrorReport.CreateFromException(
                            item.Reference,
                            item.OwnerId,
                            sendCommandException));
        }
        else
        {
            results.Add(ErrorReport.CreateFromException(
                            item.Reference,
                            item.OwnerId,
                            exception.ToProgrammingException()));
        }
        return Task.CompletedTask;
    }

    protected override List<IConnectionChecker> CreateSteps(LockRequest input)
    {
        // Shared only by the sync and packet transfer steps built for this item.
        var ops = new PageSource();
        return
        [
            new FinishStep(appContext, Context(), false),
            new TimeOfDayExpiry(scheduledTime),
            new TimeZoneBlocklistSyncOperation(input, ops, lockCatalog, timeZonesProvider, blocklistsProvider),
            new PacketTransferStep(input, ops, Context(), appContext, pageIndex),
            new FinishSetupStep(input, lockSession, appContext, Context())
        ];
    }
}
