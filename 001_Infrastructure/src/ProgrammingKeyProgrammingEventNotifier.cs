using System;
using JaldaTra.Application.Programming;

/// <summary>
/// The programming-key programming events the programming-keys wizard shows. The retry loop and
/// the key notices come from IClientEvents, where the flows raise them; the keys asked for carry
/// the flows' ProgrammingRequest there and are handed on here as the ProgrammingKeyWork the wizard
/// reads; the end of a run is handed on too. The others are raised here by the flows that know of them. A skip goes back to the flows
/// as IClientEvents' cancel, which skips the key being programmed.
/// </summary>
internal sealed class ProgrammingKeyProgrammingEventNotifier : IProgrammingKeyProgrammingEventNotifier
{
    private readonly IClientEvents clientEvents;

    public ProgrammingKeyProgrammingEventNotifier(IClientEvents clientEvents)
    {
        this.clientEvents = clientEvents;
        // Both live as long as the container, so these subscriptions are never removed.
        clientEvents.SingleProgrammingKeyRequested += (_, request) => RaiseSingleProgrammingKeyRequested(ToWork(request));
        clientEvents.SingleDisconnectProgrammingKeyRequested += (_, request) => RaiseSingleDisconnectProgrammingKeyRequested(ToWork(request));
        clientEvents.SlaveProgrammingKeyRequested += (_, request) => RaiseSlaveProgrammingKeyRequested(ToWork(request));
        clientEvents.RemoveSlaveProgrammingKeyRequested += (_, request) => RaiseRemoveSlaveProgrammingKeyRequested(ToWork(request));
        clientEvents.ProgrammingKeyProgrammingStarted += (_, request) => RaiseProgrammingKeyProgrammingStarted(ToWork(request));
        // The end of a run (QueueProcessor's, which the programming-key jobs keep).
        clientEvents.ProgrammingFinished += (_, _) => RaiseProgrammingProgressFinished();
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

    public void OnSkipProgrammingKeyRequested() => clientEvents.OnProgrammingCancelled();

    public void RaiseSingleProgrammingKeyFilterPropertyChanged() => SingleProgrammingKeyFilterPropertyChanged?.Invoke(this, EventArgs.Empty);

    public void RaiseSingleProgrammingKeyRequested(ProgrammingKeyWork? work) => SingleProgrammingKeyRequested?.Invoke(this, work);

    public void RaiseSingleInvalidProgrammingKeyConnected() => clientEvents.OnSingleInvalidProgrammingKeyConnected();

    public void RaiseSingleInvalidFirstProgrammingKeyConnected() => clientEvents.OnSingleInvalidFirstProgrammingKeyConnected();

    public void RaiseSingleOutdatedProgrammingKeyConnected(int expected, int current) => clientEvents.OnSingleOutdatedProgrammingKeyConnected(expected, current);

    public void RaiseSingleDisconnectProgrammingKeyRequested(ProgrammingKeyWork work) => SingleDisconnectProgrammingKeyRequested?.Invoke(this, work);

    public void RaiseSlaveProgrammingKeyRequested(ProgrammingKeyWork work) => SlaveProgrammingKeyRequested?.Invoke(this, work);

    public void RaiseInvalidSlaveProgrammingKeyConnected(string? expectedKeyId) => clientEvents.OnInvalidSlaveProgrammingKeyConnected(expectedKeyId);

    public void RaiseOutdatedSlaveProgrammingKeyConnected(int expected, int current) => clientEvents.OnOutdatedSlaveProgrammingKeyConnected(expected, current);

    public void RaiseRemoveSlaveProgrammingKeyRequested(ProgrammingKeyWork work) => RemoveSlaveProgrammingKeyRequested?.Invoke(this, work);

    public void RaiseProgrammingKeyProgrammingStarted(ProgrammingKeyWork? work) => ProgrammingKeyProgrammingStarted?.Invoke(this, work);

    public void RaiseProgrammingProgressFinished() => ProgrammingProgressFinished?.Invoke(this, EventArgs.Empty);

    /// <summary>
    /// The key a request is for, as the wizard announces it: its serial number in hex, and that
    /// number as the version its memory holds (0 until the key is registered); a first key is
    /// asked for empty.
    /// </summary>
    private static ProgrammingKeyWork ToWork(ProgrammingRequest request) =>
        new(new ProgrammingKeyWorkKey(request.Key.SerialNumber.ToString("X"), request.Key.SerialNumber), request.Operation, request.IsEnabled);
}
