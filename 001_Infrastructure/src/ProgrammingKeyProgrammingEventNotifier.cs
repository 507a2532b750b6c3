using System;
using JaldaTra.Application.Programming;

/// <summary>
/// The programming-key programming events the programming-keys wizard shows. The retry loop and
/// the key notices come from IClientEvents, where the flows raise them; the keys asked for carry
/// the flows' ProgrammingRequest there and are handed on here as the ProgrammingKeyWork the wizard
/// reads; the end of a run is handed on too. No flow raises the others (the filter change). A skip
/// goes back to the flows as IClientEvents' StopProgramming, the store the queues hear as a cancel
/// (ProgrammingFinished), which skips the key being programmed.
/// </summary>
internal sealed class ProgrammingKeyProgrammingEventNotifier : IProgrammingKeyProgrammingEventNotifier
{
    private readonly IClientEvents clientEvents;

    public ProgrammingKeyProgrammingEventNotifier(IClientEvents clientEvents)
    {
        this.clientEvents = clientEvents;
        // Both live as long as the container, so these subscriptions are never removed.
        // The waiters' and the programming-key jobs' notices, on the stores their raisers raise: the
        // key asked for (ProgrammingWaiter's OnLockUpdated; NotifyKeysChanged raises the same store
        // without a request, which the wizard shows as the plain connect instruction), to
        // disconnect (EventWaiter's OnLockReplaced), to remove (StatusWaiter's OnLockDisconnected),
        // a job on a key started (OnLockConnected).
        clientEvents.RequestReceived += (_, request) => SingleProgrammingKeyRequested?.Invoke(this, request is null ? null : ToWork(request));
        clientEvents.LockReplaced += (_, request) => SingleDisconnectProgrammingKeyRequested?.Invoke(this, ToWork(request));
        clientEvents.SlaveProgrammingKeyRequested += (_, request) => SlaveProgrammingKeyRequested?.Invoke(this, ToWork(request));
        clientEvents.LockDisconnected += (_, request) => RemoveSlaveProgrammingKeyRequested?.Invoke(this, ToWork(request));
        clientEvents.LockConnected += (_, request) => ProgrammingKeyProgrammingStarted?.Invoke(this, ToWork(request));
        // An outdated first key: ProgrammingWaiter passes its version, then the minimum.
        clientEvents.LockPackageTransferred += (_, e) => SingleOutdatedProgrammingKeyConnected?.Invoke(this, (e.total, e.current));
        // The end of a run (QueueProcessor's OnProgrammingCancelled, which the programming-key jobs keep).
        clientEvents.ProgrammingCancelled += (_, _) => ProgrammingProgressFinished?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler? SingleProgrammingKeyFilterPropertyChanged;

    public event EventHandler<ProgrammingKeyWork?>? SingleProgrammingKeyRequested;

    public event EventHandler? SingleInvalidProgrammingKeyConnected
    {
        add => clientEvents.LockProgrammingFinished += value;
        remove => clientEvents.LockProgrammingFinished -= value;
    }

    public event EventHandler? SingleInvalidFirstProgrammingKeyConnected
    {
        add => clientEvents.ProgrammingPrepared += value;
        remove => clientEvents.ProgrammingPrepared -= value;
    }

    public event EventHandler<(int expected, int current)>? SingleOutdatedProgrammingKeyConnected;

    public event EventHandler<ProgrammingKeyWork>? SingleDisconnectProgrammingKeyRequested;

    public event EventHandler<ProgrammingKeyWork>? SlaveProgrammingKeyRequested;

    public event EventHandler<string?>? InvalidSlaveProgrammingKeyConnected
    {
        add => clientEvents.InvalidSlaveProgrammingKeyConnected += value;
        remove => clientEvents.InvalidSlaveProgrammingKeyConnected -= value;
    }

    public event EventHandler<(int expected, int current)>? OutdatedSlaveProgrammingKeyConnected
    {
        add => clientEvents.OutdatedSlaveProgrammingKeyConnected += value;
        remove => clientEvents.OutdatedSlaveProgrammingKeyConnected -= value;
    }

    public event EventHandler<ProgrammingKeyWork>? RemoveSlaveProgrammingKeyRequested;

    public event EventHandler<ProgrammingKeyWork?>? ProgrammingKeyProgrammingStarted;

    public event EventHandler<ProgrammingRetryLoopEventArgs>? ProgrammingRetryLoopEnter
    {
        add => clientEvents.RetryLoopDetected += value;
        remove => clientEvents.RetryLoopDetected -= value;
    }

    public event EventHandler? ProgrammingProgressFinished;

    public void OnSkipProgrammingKeyRequested() => clientEvents.StopProgramming();

    /// <summary>
    /// The key a request is for, as the wizard announces it: its serial number in hex, and that
    /// number as the version its memory holds (0 until the key is registered); a first key is
    /// asked for empty.
    /// </summary>
    private static ProgrammingKeyWork ToWork(ProgrammingRequest request) =>
        new(new ProgrammingKeyWorkKey(request.Key.SerialNumber.ToString("X"), request.Key.SerialNumber), request.Operation, request.IsEnabled);
}
