using System;

namespace JaldaTra.Application.Programming;

/// <summary>
/// The lock programming events that 002's LockProgrammingEventHandler mirrors on the program-locks
/// wizard's done page, and the skip it sends back; implemented by 001's
/// HardwareProgrammingEventNotifier.
/// </summary>
public interface IHardwareProgrammingEventNotifier
{
    event EventHandler? ConnectionProblem;

    event EventHandler? UpdateProgress;

    event EventHandler<ProgrammingKeyRequestedEventArgs>? ProgrammingKeyRequested;

    event EventHandler? ProgrammingKeyConnected;

    event EventHandler? InvalidProgrammingKeyConnected;

    event EventHandler? PrepareStarted;

    event EventHandler? PrepareCompleted;

    event EventHandler<LockRequest>? LockRequested;

    event EventHandler<LockRequest>? WrongLockConnected;

    event EventHandler? InvalidLockConnected;

    event EventHandler<LockRequest>? IncompatibleLockConnected;

    event EventHandler<UnsupportedLockConnectedEventArgs>? UnsupportedLockConnected;

    event EventHandler<LockRequest>? DeviceConnected;

    event EventHandler<LockRequest>? RemoveLockRequested;

    event EventHandler? ProgrammingFinished;

    event EventHandler? TransferringStarted;

    event EventHandler? TransferringFinished;

    event EventHandler<ProgrammingRetryLoopEventArgs>? ProgrammingRetryLoopEnter;

    event EventHandler<DeviceExpectation>? WrongDeviceTypeConnectedDuringLockProgramming;

    /// <summary>
    /// Leaves the retry loop the programming is waiting in (the operator pressed skip).
    /// </summary>
    void RaiseSkipRequested();
}
