using JaldaTra.Application.Programming;

/// <summary>
/// Waits until the first programming key is ready for programming.
/// Re-checks on every device state change. On a retry request, it asks for a new programming attempt.
/// Completes when the key qualifies; cancellation ends the wait with an exception.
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
        var firstKey = storeEntry.IsEnabled;

        if (!appContext.IsPrepared)
        {
            // When started from the UI, retrying makes TerminateOrRetry request a retry for the
            // programming key. Otherwise it asks for the key of the store entry.
            retrying = fromUi;
            TerminateOrRetry();
            return false;
        }

        if (firstKey)
        {
            if (appContext.IsConnected() || !int.TryParse(appContext.GetProgrammingKeyName(), out var version))
            {
                retrying = false;
                eventSource.OnLockProgrammingFinished();
                return false;
            }

            // The comparison is numeric: 10059 is reported as outdated, while 10060 passes.
            if (version < MinimumVersion)
            {
                retrying = false;
                eventSource.OnLockPackageTransferred(version, MinimumVersion);
                return false;
            }

            if (appContext.IsConnected())
            {
                return false;
            }

            retrying = false;
            return true;
        }

        if (!appContext.IsOpen || !appContext.IsConnected())
        {
            retrying = false;
            eventSource.PrepareProgramming();
            return false;
        }

        if (!appContext.IsOpen)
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
            eventSource.OnLockUpdated(storeEntry);
            return;
        }

        if (retrying)
        {
            eventSource.OnRetryLoopDetected(new ProgrammingRetryLoopEventArgs(ProgrammingRetryReason.MasterProgrammingKeyDisconnectedDuringProgramming, null));
            return;
        }

        // The reason reflects the connection state at the moment of the call.
        var reason = storeEntry.IsEnabled
            ? ProgrammingRetryReason.FirstEmptyProgrammingKeyDisconnected
            : ProgrammingRetryReason.ProgrammingKeyDisconnected;
        eventSource.OnRetryLoopDetected(new ProgrammingRetryLoopEventArgs(reason, storeEntry.Key.Label));
    }

    private void Subscribe()
    {
        appContext.StateChanged += OnLockStateSnapshot;
        appContext.Disconnected += OnDutyModeEntered;
    }

    private void Unsubscribe()
    {
        appContext.StateChanged -= OnLockStateSnapshot;
        appContext.Disconnected -= OnDutyModeEntered;
    }
}
