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
        clientEvents.SingleProgrammingKeyRequested += (_, request) => SingleProgrammingKeyRequested?.Invoke(this, ToWork(request));
        clientEvents.SingleDisconnectProgrammingKeyRequested += (_, request) => SingleDisconnectProgrammingKeyRequested?.Invoke(this, ToWork(request));
        clientEvents.SlaveProgrammingKeyRequested += (_, request) => SlaveProgrammingKeyRequested?.Invoke(this, ToWork(request));
        clientEvents.RemoveSlaveProgrammingKeyRequested += (_, request) => RemoveSlaveProgrammingKeyRequested?.Invoke(this, ToWork(request));
        clientEvents.ProgrammingKeyProgrammingStarted += (_, request) => ProgrammingKeyProgrammingStarted?.Invoke(this, ToWork(request));
        // The end of a run (QueueProcessor's OnProgrammingCancelled, which the programming-key jobs keep).
        clientEvents.ProgrammingCancelled += (_, _) => ProgrammingProgressFinished?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler? SingleProgrammingKeyFilterPropertyChanged;

    public event EventHandler<ProgrammingKeyWork?>? SingleProgrammingKeyRequested;

    public event EventHandler? SingleInvalidProgrammingKeyConnected
    {
        add => clientEvents.SingleInvalidProgrammingKeyConnected += value;
        remove => clientEvents.SingleInvalidProgrammingKeyConnected -= value;
    }

    public event EventHandler? SingleInvalidFirstProgrammingKeyConnected
    {
        add => clientEvents.SingleInvalidFirstProgrammingKeyConnected += value;
        remove => clientEvents.SingleInvalidFirstProgrammingKeyConnected -= value;
    }

    public event EventHandler<(int expected, int current)>? SingleOutdatedProgrammingKeyConnected
    {
        add => clientEvents.SingleOutdatedProgrammingKeyConnected += value;
        remove => clientEvents.SingleOutdatedProgrammingKeyConnected -= value;
    }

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
