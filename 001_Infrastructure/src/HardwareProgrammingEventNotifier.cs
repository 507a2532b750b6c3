using System;
using JaldaTra.Application.Programming;

/// <summary>
/// The lock programming events the program-locks wizard shows. Those the flows already raise
/// through IClientEvents are handed on from there (the programming key asked for and connected,
/// the lock asked for, found, wrong or unsupported, the retry loop, a wrong device, the progress of
/// each lock, a lock's packet being prepared, the end of each run); no flow raises the others (a
/// connection problem, an invalid programming key, transfer started, an invalid or incompatible
/// lock, a lock to remove).
/// A skip goes back to the flows as IClientEvents' StopProgramming, the store the queues hear as a
/// cancel (ProgrammingFinished), which skips the item being programmed.
/// </summary>
internal sealed class HardwareProgrammingEventNotifier : IHardwareProgrammingEventNotifier
{
    private readonly IClientEvents clientEvents;

    public HardwareProgrammingEventNotifier(IClientEvents clientEvents)
    {
        this.clientEvents = clientEvents;
        // Both live as long as the container, so this subscription is never removed.
        clientEvents.ProgressReported += (_, _) => UpdateProgress?.Invoke(this, EventArgs.Empty);
        // The programming key asked for and connected again (FinishStep, where each run and
        // LockSession wait for it); DeviceStateOperation and ProgrammingFlow raise these stores
        // only in the clear-locks dialog's run (PageCacheLoader), which no wizard shows.
        clientEvents.ProgrammingDisconnected += (_, _) => ProgrammingKeyRequested?.Invoke(this, new ProgrammingKeyRequestedEventArgs());
        clientEvents.ProgrammingConnected += (_, _) => ProgrammingKeyConnected?.Invoke(this, EventArgs.Empty);
        // The lock checks' notices (LockSession, DeviceStateOperation): the lock found
        // (OnNetworkModuleReplaced), another lock than the one asked for (OnOnlineDeviceConnected),
        // a lock of a type or firmware that can't be programmed (LockSession's OnConnectionStateChanged).
        clientEvents.NetworkModuleReplaced += (_, request) => DeviceConnected?.Invoke(this, request);
        clientEvents.NetworkModuleChanged += (_, request) => WrongLockConnected?.Invoke(this, request);
        clientEvents.ConnectionStateChanged += (_, state) => UnsupportedLockConnected?.Invoke(this,
            new UnsupportedLockConnectedEventArgs(state.IsOutdated, state.IsUnsupported, state.RequiredVersion.ToString(), state.CurrentVersion.ToString()));
        // The lock runs' phases: a lock's packet being prepared (ProfileFetchOperation's
        // OnNetworkModuleProgrammingStarted), the end of the prepare run (SyncPipeline's
        // OnNetworkModuleProgrammingFinished), of the programming run (QueueProcessor's
        // OnProgrammingCancelled) and of the transfer run (ScheduledPipeline's OnOnlineDeviceCompleted).
        clientEvents.NetworkModuleProgrammingStarted += (_, _) => PrepareStarted?.Invoke(this, EventArgs.Empty);
        clientEvents.NetworkModuleProgrammingFinished += (_, _) => PrepareCompleted?.Invoke(this, EventArgs.Empty);
        clientEvents.ProgrammingCancelled += (_, _) => ProgrammingFinished?.Invoke(this, EventArgs.Empty);
        clientEvents.OnlineDeviceCompleted += (_, _) => TransferringFinished?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler? ConnectionProblem;

    public event EventHandler? UpdateProgress;

    public event EventHandler<ProgrammingKeyRequestedEventArgs>? ProgrammingKeyRequested;

    public event EventHandler? ProgrammingKeyConnected;

    public event EventHandler? InvalidProgrammingKeyConnected;

    public event EventHandler? PrepareStarted;

    public event EventHandler? PrepareCompleted;

    // The lock is asked for when a connection is requested (LockRequested) and when the lock
    // session finds none, before any retry (NetworkModuleConnected, the first branch of the retry
    // notice whose second is RetryLoopDetected).
    public event EventHandler<LockRequest>? LockRequested
    {
        add
        {
            clientEvents.LockRequested += value;
            clientEvents.NetworkModuleConnected += value;
        }
        remove
        {
            clientEvents.LockRequested -= value;
            clientEvents.NetworkModuleConnected -= value;
        }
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

    public void RaiseSkipRequested() => clientEvents.StopProgramming();
}
