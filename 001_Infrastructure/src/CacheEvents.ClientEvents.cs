using System;
using JaldaTra.Domain.Common.Exceptions;

/// <summary>
/// IClientEvents under its own names, handed on to the pieces that hold each event's store and
/// raise it under another name (the store a piece subscribes to decides the pairing).
/// </summary>
internal partial class CacheEvents
{
    event EventHandler? IClientEvents.ProgrammingConnected { add => SubscribeStarted(value!); remove => UnsubscribeStarted(value!); }
    event EventHandler? IClientEvents.ProgrammingDisconnected { add => SubscribeStopped(value!); remove => UnsubscribeStopped(value!); }
    event EventHandler<ProgrammingRequest>? IClientEvents.RequestReceived { add => SubscribeDataReceived(value!); remove => UnsubscribeDataReceived(value!); }
    event EventHandler? IClientEvents.ProgrammerReady { add => SubscribeConnected(value!); remove => UnsubscribeConnected(value!); }
    event EventHandler? IClientEvents.ProgrammingPrepared { add => SubscribeDisconnected(value!); remove => UnsubscribeDisconnected(value!); }
    event EventHandler? IClientEvents.ProgrammingStarted { add => SubscribeReconnecting(value!); remove => UnsubscribeReconnecting(value!); }
    event EventHandler? IClientEvents.ProgrammingFinished { add => SubscribeReconnected(value!); remove => UnsubscribeReconnected(value!); }
    event EventHandler<KeyRecord>? IClientEvents.KeyProgrammed { add => AddStatusChanged(value!); remove => RemoveStatusChanged(value!); }
    event EventHandler? IClientEvents.KeyProgrammingStarted { add => AddConnected(value!); remove => RemoveConnected(value!); }
    event EventHandler? IClientEvents.KeyProgrammingFinished { add => AddDisconnected(value!); remove => RemoveDisconnected(value!); }
    event EventHandler? IClientEvents.ProgrammingCancelled { add => AddOpened(value!); remove => RemoveOpened(value!); }
    event EventHandler<ProgrammingException>? IClientEvents.ProgrammingFailed { add => AddProgrammingError(value!); remove => RemoveProgrammingError(value!); }
    event EventHandler<LogLevel>? IClientEvents.ProgressReported { add => AddDataUpdated(value!); remove => RemoveDataUpdated(value!); }
    event EventHandler<SendCommandException>? IClientEvents.SendCommandFailed { add => AddSendFailed(value!); remove => RemoveSendFailed(value!); }
    event EventHandler<IxneZoRestException>? IClientEvents.RestFailed { add => AddRestFailed(value!); remove => RemoveRestFailed(value!); }
    event EventHandler<Exception>? IClientEvents.UnexpectedError { add => AddErrorOccurred(value!); remove => RemoveErrorOccurred(value!); }
    event EventHandler? IClientEvents.LockProgrammingStarted { add => AddCompleted(value!); remove => RemoveCompleted(value!); }
    event EventHandler<IxneZoRestException>? IClientEvents.LockRestFailed { add => AddTimedOut(value!); remove => RemoveTimedOut(value!); }
    event EventHandler<ProgrammingRequest>? IClientEvents.LockDisconnected { add => AddSavedHandler(value); remove => RemoveSavedHandler(value); }

    void IClientEvents.NotifyConnected() => OnRefreshed();
    void IClientEvents.NotifyDisconnected() => OnOpened();
    void IClientEvents.NotifyReady() => OnClosed();
    void IClientEvents.PrepareProgramming() => OnSaved();
    void IClientEvents.StartProgramming() => OnLoaded();
    void IClientEvents.StopProgramming() => OnStarted();
    void IClientEvents.OnKeyProgrammed(KeyRecord key) => OnProgressed(key);
    void IClientEvents.OnKeyProgrammingStarted() => OnStopped();
    void IClientEvents.OnKeyProgrammingFinished() => OnPaused();
    void IClientEvents.OnProgrammingCancelled() => OnResumed();
    void IClientEvents.OnProgrammingProgress(object sender, LogLevel level) => OnNotified(sender, level);
    void IClientEvents.OnSendCommandFailed(SendCommandException exception) => OnSendFailed(exception);
    void IClientEvents.OnUnexpectedError(Exception exception) => OnErrorOccurred(exception);

    void IClientEvents.OnLockProgrammingStarted() => RaiseClosed();
    void IClientEvents.OnLockRestFailed(IxneZoRestException exception) => RaiseRestFailed(exception);
    void IClientEvents.OnLockProgrammingError(Exception exception) => RaiseExceptionRaised(exception);
    void IClientEvents.OnLockConnected(ProgrammingRequest request) => RaiseRefreshed(request);
    void IClientEvents.OnLockUpdated(ProgrammingRequest request) => RaiseUpdated(request);
    void IClientEvents.OnLockPackageTransferred(int current, int total) => RaisePositionChanged(current, total);
    void IClientEvents.OnLockProgrammingFinished() => RaiseCleared();
    void IClientEvents.OnLockReplaced(ProgrammingRequest request) => RaiseSelected(request);
    void IClientEvents.OnLockStateChanged(ProgrammingRequest request) => RaiseLoaded(request);
    void IClientEvents.OnLockInformationFailed(string serialNumber) => RaiseMessageReceived(serialNumber);
    void IClientEvents.OnFirmwarePackageTransferred(int current, int total) => RaiseSizeChanged(current, total);
    void IClientEvents.OnLockDisconnected(ProgrammingRequest request) => RaiseSaved(request);
    void IClientEvents.OnRetryLoopDetected(ProgrammingRetryLoopEventArgs args) => RaiseNotified(args);
}
