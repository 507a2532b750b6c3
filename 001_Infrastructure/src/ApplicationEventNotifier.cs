using System;
using JaldaTra.Application.Programming;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared.Keys;

/// <summary>
/// The key fob and K5 key programming events the user wizards show. Those the flows already raise
/// through IClientEvents are handed on from there: the retry loop, a wrong device, a failed key,
/// the progress, the end of the run, the programming key asked for and connected, the key asked
/// for (OnKeyStateReported raises the empty key's type alone and a labelled key with its label),
/// and the key notices of ProgrammingWorkflow (a key not empty, not readable, wrong or unassigned,
/// an old key fob or K5 key); no flow raises the others (connection problem, started, invalid
/// programming key, key removal). A skip goes back to the flows as IClientEvents' StopProgramming,
/// the store the queues hear as a cancel (ProgrammingFinished), which skips the key being
/// programmed.
/// </summary>
internal sealed class ApplicationEventNotifier : IApplicationEventNotifier
{
    private readonly IClientEvents clientEvents;

    public ApplicationEventNotifier(IClientEvents clientEvents)
    {
        this.clientEvents = clientEvents;
        // Both live as long as the container, so this subscription is never removed.
        clientEvents.ProgressReported += (_, _) => UpdateProgress?.Invoke(this, EventArgs.Empty);
        // The end of a key run (KeyProcessor, AuthorizationChecks).
        clientEvents.KeyProgrammingFinished += (_, _) => ProgrammingFinished?.Invoke(this, EventArgs.Empty);
        // The programming key asked for and connected again (FinishStep, and ProgrammingWorkflow when
        // it goes during a key's programming).
        clientEvents.ProgrammingDisconnected += (_, _) => ProgrammingKeyRequested?.Invoke(this, new ProgrammingKeyRequestedEventArgs());
        clientEvents.ProgrammingConnected += (_, _) => ProgrammingKeyConnected?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler? ConnectionProblem;

    public event EventHandler? UpdateProgress;

    public event EventHandler<KeyProgrammingItem>? ProgrammingStarted;

    public event EventHandler? ProgrammingFinished;

    public event EventHandler<ProgrammingException>? ProgrammingFailed
    {
        add => clientEvents.KeyProgrammingFailed += value;
        remove => clientEvents.KeyProgrammingFailed -= value;
    }

    public event EventHandler? ProgrammingKeyConnected;

    public event EventHandler<ProgrammingKeyRequestedEventArgs>? ProgrammingKeyRequested;

    public event EventHandler? InvalidProgrammingKeyConnected;

    public event EventHandler<KeyType>? EmptyKeyRequested
    {
        add => clientEvents.KeyConnectionStateChanged += value;
        remove => clientEvents.KeyConnectionStateChanged -= value;
    }

    public event EventHandler<(string label, KeyType keyType)>? NotEmptyKeyConnected
    {
        add => clientEvents.NotEmptyKeyConnected += value;
        remove => clientEvents.NotEmptyKeyConnected -= value;
    }

    public event EventHandler<(string label, KeyType keyType)>? KeyWithLabelRequested
    {
        add => clientEvents.KeyDetected += value;
        remove => clientEvents.KeyDetected -= value;
    }

    public event EventHandler<(string label, KeyType keyType)>? InvalidKeyConnectedInReprogramming
    {
        add => clientEvents.InvalidKeyConnectedInReprogramming += value;
        remove => clientEvents.InvalidKeyConnectedInReprogramming -= value;
    }

    public event EventHandler<(string label, KeyType keyType)>? WrongKeyConnected
    {
        add => clientEvents.WrongKeyConnected += value;
        remove => clientEvents.WrongKeyConnected -= value;
    }

    public event EventHandler<(string label, KeyType keyType)>? WrongKeyFobConnectedInProgramming
    {
        add => clientEvents.WrongKeyFobConnectedInProgramming += value;
        remove => clientEvents.WrongKeyFobConnectedInProgramming -= value;
    }

    public event EventHandler<KeyProgrammingItem>? RemoveKeyRequested;

    public event EventHandler<ProgrammingRetryLoopEventArgs>? ProgrammingRetryLoopEnter
    {
        add => clientEvents.RetryLoopDetected += value;
        remove => clientEvents.RetryLoopDetected -= value;
    }

    public event EventHandler<(int batchNo, int version)>? OldKeyFobConnected
    {
        add => clientEvents.OldKeyFobConnected += value;
        remove => clientEvents.OldKeyFobConnected -= value;
    }

    public event EventHandler<(int batchNo, int version, int deviceType)>? OldK5KeyConnected
    {
        add => clientEvents.OldK5KeyConnected += value;
        remove => clientEvents.OldK5KeyConnected -= value;
    }

    public event EventHandler<DeviceExpectation>? WrongDeviceTypeConnected
    {
        add => clientEvents.UnexpectedKeyConnected += value;
        remove => clientEvents.UnexpectedKeyConnected -= value;
    }

    public void SkipRetryLoop() => clientEvents.StopProgramming();
}
