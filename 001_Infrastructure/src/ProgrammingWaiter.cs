using JaldaTra.Application.Programming;

/// <summary>
/// Waits until the lock is ready for programming.
/// Re-checks on every device state change. On a retry request, it asks for a new programming attempt.
/// Completes when the lock qualifies; cancellation ends the wait with an exception.
/// </summary>
internal sealed class ProgrammingWaiter(
    ProgrammingRequest storeEntry,
    IDeviceSession appContext,
    IClientEvents eventSource,
    bool fromUi = false) : IConnectionChecker
{
    private const int MinimumVersion = 10060;

    private readonly TaskCompletionSource<bool> flowComplete = new();
    private bool retrying;

    public async Task<bool> CheckAsync(CancellationToken cancellationToken)
    {
        // Subscribe before the first check so that a state change between the check and the await
        // still completes the wait.
        Subscribe();
        try
        {
            if (!IsLockReady())
            {
                // Cancellation throws here, and the handlers are still removed in the finally
                // block.
                await flowComplete.Task.WaitAsync(cancellationToken);
            }

            // The method never returns false; it either returns true or throws.
            return true;
        }
        finally
        {
            Unsubscribe();
        }
    }

    private bool IsLockReady()
    {
        var lockConnected = storeEntry.b();

        if (!appContext.IsConnected())
        {
            // When started from the UI, retrying makes TerminateOrRetry request a RetryRequested
            // retry. Otherwise it raises f8 with the store entry.
            retrying = fromUi;
            TerminateOrRetry();
            return false;
        }

        if (lockConnected)
        {
            if (!appContext.IsOpen || !int.TryParse(appContext.Description, out var version))
            {
                retrying = false;
                eventSource.ga();
                return false;
            }

            // The comparison is numeric: 10059 is reported through f9, while 10060 passes.
            if (version < MinimumVersion)
            {
                retrying = false;
                eventSource.f9(version, MinimumVersion);
                return false;
            }

            if (!appContext.IsOpen)
            {
                return false;
            }

            retrying = false;
            return true;
        }

        if (!appContext.IsReady() || appContext.IsOpen)
        {
            retrying = false;
            eventSource.e3();
            return false;
        }

        if (!appContext.IsReady())
        {
            return false;
        }

        retrying = false;
        return true;
    }

    private void OnLockStateSnapshot(object? sender, DeviceStateEventArgs args) {
        retrying = false;
        if (IsLockReady())
        {
            flowComplete.TrySetResult(true);
        }
    }

    private void OnDutyModeEntered(object? sender, EventArgs e)
    {
        retrying = fromUi;
        TerminateOrRetry();
    }

    private void TerminateOrRetry() {
        if (!fromUi) {
            eventSource.f8(storeEntry);
            return;
        }

        if (retrying)
        {
            eventSource.gh(new RetryRequest(ProgrammingRetryReason.RetryRequested, null));
            return;
        }

        // The reason reflects the connection state at the moment of the call.
        var reason = storeEntry.b()
            ? ProgrammingRetryReason.LockConnected
            : ProgrammingRetryReason.WaitingForReconnect;
        eventSource.gh(new RetryRequest(reason, storeEntry.c().d()));
    }

    private void Subscribe()
    {
        appContext.StateChanged += OnLockStateSnapshot;
        appContext.Connected += OnDutyModeEntered;
    }

    private void Unsubscribe()
    {
        appContext.StateChanged -= OnLockStateSnapshot;
        appContext.Connected -= OnDutyModeEntered;
    }
}
