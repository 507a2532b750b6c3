using System;
using JaldaTra.Application.Programming;

/// <summary>
/// The programming-key programming events the programming-keys wizard shows. The retry loop comes
/// from IClientEvents, where the flows raise it; the others are raised here by the flows that know
/// of them. A skip goes back to the flows as IClientEvents' cancel, which skips the key being
/// programmed.
/// </summary>
internal sealed class ProgrammingKeyProgrammingEventNotifier(IClientEvents clientEvents) : IProgrammingKeyProgrammingEventNotifier
{
    public event EventHandler? SingleProgrammingKeyFilterPropertyChanged;

    public event EventHandler<ProgrammingKeyWork?>? SingleProgrammingKeyRequested;

    public event EventHandler? SingleInvalidProgrammingKeyConnected;

    public event EventHandler? SingleInvalidFirstProgrammingKeyConnected;

    public event EventHandler<(int expected, int current)>? SingleOutdatedProgrammingKeyConnected;

    public event EventHandler<ProgrammingKeyWork>? SingleDisconnectProgrammingKeyRequested;

    public event EventHandler<ProgrammingKeyWork>? SlaveProgrammingKeyRequested;

    public event EventHandler<string?>? InvalidSlaveProgrammingKeyConnected;

    public event EventHandler<(int expected, int current)>? OutdatedSlaveProgrammingKeyConnected;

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

    public void RaiseSingleInvalidProgrammingKeyConnected() => SingleInvalidProgrammingKeyConnected?.Invoke(this, EventArgs.Empty);

    public void RaiseSingleInvalidFirstProgrammingKeyConnected() => SingleInvalidFirstProgrammingKeyConnected?.Invoke(this, EventArgs.Empty);

    public void RaiseSingleOutdatedProgrammingKeyConnected(int expected, int current) => SingleOutdatedProgrammingKeyConnected?.Invoke(this, (expected, current));

    public void RaiseSingleDisconnectProgrammingKeyRequested(ProgrammingKeyWork work) => SingleDisconnectProgrammingKeyRequested?.Invoke(this, work);

    public void RaiseSlaveProgrammingKeyRequested(ProgrammingKeyWork work) => SlaveProgrammingKeyRequested?.Invoke(this, work);

    public void RaiseInvalidSlaveProgrammingKeyConnected(string? expectedKeyId) => InvalidSlaveProgrammingKeyConnected?.Invoke(this, expectedKeyId);

    public void RaiseOutdatedSlaveProgrammingKeyConnected(int expected, int current) => OutdatedSlaveProgrammingKeyConnected?.Invoke(this, (expected, current));

    public void RaiseRemoveSlaveProgrammingKeyRequested(ProgrammingKeyWork work) => RemoveSlaveProgrammingKeyRequested?.Invoke(this, work);

    public void RaiseProgrammingKeyProgrammingStarted(ProgrammingKeyWork? work) => ProgrammingKeyProgrammingStarted?.Invoke(this, work);

    public void RaiseProgrammingProgressFinished() => ProgrammingProgressFinished?.Invoke(this, EventArgs.Empty);
}
