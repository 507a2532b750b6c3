using System;

namespace JaldaTra.Application.Programming;

/// <summary>
/// The programming-key programming events that 002's ProgrammingKeyProgrammingEventHandler mirrors
/// on the programming-keys wizard's done page, and the skip it sends back; implemented by 001's
/// ProgrammingKeyProgrammingEventNotifier.
/// </summary>
public interface IProgrammingKeyProgrammingEventNotifier
{
    event EventHandler? SingleProgrammingKeyFilterPropertyChanged;

    event EventHandler<ProgrammingKeyWork?>? SingleProgrammingKeyRequested;

    event EventHandler? SingleInvalidProgrammingKeyConnected;

    event EventHandler? SingleInvalidFirstProgrammingKeyConnected;

    event EventHandler<(int expected, int current)>? SingleOutdatedProgrammingKeyConnected;

    event EventHandler<ProgrammingKeyWork>? SingleDisconnectProgrammingKeyRequested;

    event EventHandler<ProgrammingKeyWork>? SlaveProgrammingKeyRequested;

    /// <summary>
    /// Carries the id of the key that was expected, or null/empty when any empty key would do.
    /// </summary>
    event EventHandler<string?>? InvalidSlaveProgrammingKeyConnected;

    event EventHandler<(int expected, int current)>? OutdatedSlaveProgrammingKeyConnected;

    event EventHandler<ProgrammingKeyWork>? RemoveSlaveProgrammingKeyRequested;

    event EventHandler<ProgrammingKeyWork?>? ProgrammingKeyProgrammingStarted;

    event EventHandler<ProgrammingRetryLoopEventArgs>? ProgrammingRetryLoopEnter;

    event EventHandler? ProgrammingProgressFinished;

    /// <summary>
    /// Moves past the key the programming is waiting for (the operator pressed skip).
    /// </summary>
    void OnSkipProgrammingKeyRequested();
}
