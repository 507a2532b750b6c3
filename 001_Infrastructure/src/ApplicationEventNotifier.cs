using System;
using JaldaTra.Application.Programming;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared.Keys;

/// <summary>
/// The key fob and K5 key programming events the user wizards show. Those the flows already raise
/// through IClientEvents are handed on from there: the retry loop, a wrong device, a failed key,
/// the progress, the end of the run, the key asked for (OnKeyStateReported raises the empty key's type alone and a
/// labelled key with its label), and the key notices of ProgrammingWorkflow (a key not empty, not
/// readable, wrong or unassigned, an old key fob or K5 key); the others are raised here by the
/// flows that know of them. A skip goes back to the flows as IClientEvents' cancel, which skips
/// the key being programmed.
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

    public void SkipRetryLoop() => clientEvents.OnProgrammingCancelled();

    public void RaiseConnectionProblem() => ConnectionProblem?.Invoke(this, EventArgs.Empty);

    public void RaiseProgrammingStarted(KeyProgrammingItem key) => ProgrammingStarted?.Invoke(this, key);

    public void RaiseProgrammingFinished() => ProgrammingFinished?.Invoke(this, EventArgs.Empty);

    public void RaiseProgrammingKeyConnected() => ProgrammingKeyConnected?.Invoke(this, EventArgs.Empty);

    public void RaiseProgrammingKeyRequested(ProgrammingKeyRequestedEventArgs args) => ProgrammingKeyRequested?.Invoke(this, args);

    public void RaiseInvalidProgrammingKeyConnected() => InvalidProgrammingKeyConnected?.Invoke(this, EventArgs.Empty);

    public void RaiseNotEmptyKeyConnected(string label, KeyType keyType) => clientEvents.OnNotEmptyKeyConnected(label, keyType);

    public void RaiseInvalidKeyConnectedInReprogramming(string label, KeyType keyType) => clientEvents.OnInvalidKeyConnectedInReprogramming(label, keyType);

    public void RaiseWrongKeyConnected(string label, KeyType keyType) => clientEvents.OnWrongKeyConnected(label, keyType);

    public void RaiseWrongKeyFobConnectedInProgramming(string label, KeyType keyType) => clientEvents.OnWrongKeyFobConnectedInProgramming(label, keyType);

    public void RaiseRemoveKeyRequested(KeyProgrammingItem key) => RemoveKeyRequested?.Invoke(this, key);

    public void RaiseOldKeyFobConnected(int batchNo, int version) => clientEvents.OnOldKeyFobConnected(batchNo, version);

    public void RaiseOldK5KeyConnected(int batchNo, int version, int deviceType) => clientEvents.OnOldK5KeyConnected(batchNo, version, deviceType);
}
