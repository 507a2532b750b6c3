using System;
using JaldaTra.Application.Programming;

/// <summary>
/// The lock programming events the program-locks wizard shows. Those the flows already raise
/// through IClientEvents are handed on from there (the lock asked for, the retry loop, a wrong
/// device, the progress of each lock); no flow raises the others (a connection problem, the
/// programming key asked for, connected or invalid, prepare and transfer started and finished, a
/// wrong, invalid, incompatible or unsupported lock, a device connected, a lock to remove,
/// programming finished). A skip goes back to the flows as IClientEvents' cancel, which skips the
/// item being programmed.
/// </summary>
internal sealed class HardwareProgrammingEventNotifier : IHardwareProgrammingEventNotifier
{
    private readonly IClientEvents clientEvents;

    public HardwareProgrammingEventNotifier(IClientEvents clientEvents)
    {
        this.clientEvents = clientEvents;
        // Both live as long as the container, so this subscription is never removed.
        clientEvents.ProgressReported += (_, _) => UpdateProgress?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler? ConnectionProblem;

    public event EventHandler? UpdateProgress;

    public event EventHandler<ProgrammingKeyRequestedEventArgs>? ProgrammingKeyRequested;

    public event EventHandler? ProgrammingKeyConnected;

    public event EventHandler? InvalidProgrammingKeyConnected;

    public event EventHandler? PrepareStarted;

    public event EventHandler? PrepareCompleted;

    public event EventHandler<LockRequest>? LockRequested
    {
        add => clientEvents.LockRequested += value;
        remove => clientEvents.LockRequested -= value;
    }

    public event EventHandler<LockRequest>? WrongLockConnected;

    public event EventHandler? InvalidLockConnected;

    public event EventHandler<LockRequest>? IncompatibleLockConnected;

    public event EventHandler<UnsupportedLockConnectedEventArgs>? UnsupportedLockConnected;

    public event EventHandler<LockRequest>? DeviceConnected;

    public event EventHandler<LockRequest>? RemoveLockRequested;

    public event EventHandler? ProgrammingFinished;

    public event EventHandler? TransferringStarted;

    public event EventHandler? TransferringFinished;

    public event EventHandler<ProgrammingRetryLoopEventArgs>? ProgrammingRetryLoopEnter
    {
        add => clientEvents.RetryLoopDetected += value;
        remove => clientEvents.RetryLoopDetected -= value;
    }

    public event EventHandler<DeviceExpectation>? WrongDeviceTypeConnectedDuringLockProgramming
    {
        add => clientEvents.UnexpectedDeviceConnected += value;
        remove => clientEvents.UnexpectedDeviceConnected -= value;
    }

    public void RaiseSkipRequested() => clientEvents.OnProgrammingCancelled();
}
