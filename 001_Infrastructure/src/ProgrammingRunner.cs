/*
 * Holds a programming request until a suitable key is attached to the device session. It returns
 * true once that happens, or at once for Utilize operations. CheckAsync subscribes to session
 * events and, if the session is not connected, waits through a ProgrammingWaiter. It then checks
 * the key, and if that fails it awaits a TaskCompletionSource that the event handlers complete
 * when a later check passes. IsKeyReady decides readiness and reports rejected keys through
 * IClientEvents, while PublishState reports what is being waited for.
 */
using JaldaTra.Application.Programming;
using JaldaTra.Shared.Locks;

internal sealed class ProgrammingRunner : IConnectionChecker
{
    /// <summary>
    /// Lowest version parsed from GetNextIdText that is accepted for a non-specific key: 10059 is
    /// reported as outdated, while 10060 passes.
    /// </summary>
    private const int MinimumKeyVersion = 10060;

    private readonly ProgrammingRequest entry;
    private readonly IDeviceSession context;
    private readonly IClientEvents eventSource;
    private readonly bool interactive;
    /// <summary>
    /// Created once per runner and completed only by event handlers; TrySetResult makes a second
    /// completion a no-op.
    /// </summary>
    private readonly TaskCompletionSource<bool> completionSource;
    private bool requiresSpecificKey;
    /// <summary>
    /// Selects which retry reason PublishState reports when running interactively.
    /// </summary>
    private bool waitingForProgrammer;
    /// <summary>
    /// Kept so WaitForProgrammerAsync, which is also reached from an event handler, can pass the
    /// caller's token to the nested waiter.
    /// </summary>
    private CancellationToken cancellationToken;

    public ProgrammingRunner(
        ProgrammingRequest entry,
        IDeviceSession context,
        IClientEvents eventSource,
        bool interactive = false)
    {
        this.entry = entry;
        this.context = context;
        this.eventSource = eventSource;
        this.interactive = interactive;
        completionSource = new TaskCompletionSource<bool>();
    }

    public async Task<bool> CheckAsync(CancellationToken cancelToken)
    {
        if (entry.Operation == WorkType.Utilize)
        {
            return true;
        }

        cancellationToken = cancelToken;
        // Clear operations, or a request whose key has a nonzero serial number, need the exact
        // serial and label. Otherwise any key is accepted if its label matches, its ids are
        // readable and its version is recent enough.
        requiresSpecificKey = entry.Operation == WorkType.Clear || entry.Key.SerialNumber != 0;
        // Handlers are attached before the first check, so a state change that arrives before the
        // await still completes the source.
        RegisterEvents();

        try
        {
            if (!context.IsConnected())
            {
                await WaitForProgrammerAsync();
            }

            if (!IsKeyReady())
            {
                // On cancellation WaitAsync throws OperationCanceledException to the caller, and
                // the finally block still detaches the handlers.
                await completionSource.Task.WaitAsync(cancelToken);
            }

            return true;
        }
        finally
        {
            UnregisterEvents();
        }
    }

    private bool IsKeyReady()
    {
        if (!context.IsConnected())
        {
            // Only interactive runs report a missing programmer as a disconnection during
            // programming.
            waitingForProgrammer = interactive;
            PublishState();
            return false;
        }

        if (!context.IsReady())
        {
            waitingForProgrammer = false;
            PublishState();
            return false;
        }

        waitingForProgrammer = false;

        if (requiresSpecificKey)
        {
            if (context.GetKeyIdOrDefault() != entry.Key.SerialNumber || context.GetKeyLabel() != entry.Key.Label)
            {
                // The rejection is reported with the expected label.
                eventSource.OnInvalidSlaveProgrammingKeyConnected(entry.Key.Label);
                return false;
            }

            return true;
        }

        // A closed session, non-integer next id text or an empty device id is rejected with an
        // empty label.
        if (!context.IsOpen
            || !int.TryParse(context.GetNextIdText(), out var version)
            || string.IsNullOrEmpty(context.GetDeviceIdText()))
        {
            eventSource.OnInvalidSlaveProgrammingKeyConnected(string.Empty);
            return false;
        }

        if (context.GetKeyLabel() != entry.Key.Label)
        {
            eventSource.OnInvalidSlaveProgrammingKeyConnected(entry.Key.Label);
            return false;
        }

        if (version >= MinimumKeyVersion)
        {
            return true;
        }

        eventSource.OnOutdatedSlaveProgrammingKeyConnected(MinimumKeyVersion, version);
        return false;
    }

    private void PublishState()
    {
        // Non-interactive runs only request the key, passing the whole request.
        if (!interactive)
        {
            eventSource.OnSlaveProgrammingKeyRequested(entry);
            return;
        }

        if (waitingForProgrammer)
        {
            eventSource.OnRetryLoopDetected(new ProgrammingRetryLoopEventArgs(ProgrammingRetryReason.MasterProgrammingKeyDisconnectedDuringProgramming, null));
            return;
        }

        if (requiresSpecificKey)
        {
            eventSource.OnRetryLoopDetected(new ProgrammingRetryLoopEventArgs(ProgrammingRetryReason.SlaveProgrammingKeyDisconnected, entry.Key.Label));
        }
        else
        {
            eventSource.OnRetryLoopDetected(new ProgrammingRetryLoopEventArgs(ProgrammingRetryReason.EmptySlaveProgrammingKeyDisconnected, entry.Key.Label));
        }
    }

    private void OnDeviceStateChanged(object? sender, DeviceStateEventArgs _)
    {
        // Cleared before the check so that any state IsKeyReady publishes describes the key rather
        // than a programmer wait.
        waitingForProgrammer = false;

        if (IsKeyReady())
        {
            completionSource.TrySetResult(true);
        }
    }

    private void OnKeyRemoved(object? sender, EventArgs _)
    {
        waitingForProgrammer = false;
        PublishState();
    }

    private async Task WaitForProgrammerAsync()
    {
        waitingForProgrammer = interactive;
        PublishState();
        // Detached while the nested waiter runs so this runner does not react to the same events,
        // then reattached once it returns.
        UnregisterEvents();

        await new ProgrammingWaiter(entry, context, eventSource, interactive).CheckAsync(cancellationToken);

        RegisterEvents();
        waitingForProgrammer = false;

        if (!context.IsReady())
        {
            PublishState();
        }
    }

    /// <summary>
    /// The async void handler runs on each Connected event; it swallows only cancellation, so any
    /// other exception escapes the handler.
    /// </summary>
    private async void OnProgrammerDisconnected(object? sender, EventArgs _)
    {
        try
        {
            await WaitForProgrammerAsync();

            if (IsKeyReady())
            {
                completionSource.TrySetResult(true);
            }
        }
        catch (OperationCanceledException)
        {
        }
    }

    private void RegisterEvents()
    {
        context.StateChanged += OnDeviceStateChanged;
        context.Disconnected += OnKeyRemoved;
        context.Connected += OnProgrammerDisconnected;
    }

    private void UnregisterEvents()
    {
        context.StateChanged -= OnDeviceStateChanged;
        context.Disconnected -= OnKeyRemoved;
        context.Connected -= OnProgrammerDisconnected;
    }
}
