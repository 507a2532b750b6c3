using System;
using JaldaTra.Application.Programming;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared.Keys;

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
    event EventHandler<DeviceConnectionInfo>? IClientEvents.DeviceInfoReceived { add => AddMessageReceived(value!); remove => RemoveMessageReceived(value!); }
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
    void IClientEvents.OnDeviceInfoReceived(object sender, DeviceConnectionInfo info) => OnUpdated(sender, info);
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

    // No piece holds a store for the stage, so it has its own; Reset raises the store RaiseReset
    // raises (the name is the only evidence).
    private EventHandler<ProgrammingStage>? stageChanged;

    event EventHandler<ProgrammingStage>? IClientEvents.StageChanged { add => AddHandler(ref stageChanged, value); remove => RemoveHandler(ref stageChanged, value); }

    void IClientEvents.OnProgrammingStageChanged(ProgrammingStage stage) => stageChanged?.Invoke(this, stage);

    void IClientEvents.Reset() => RaiseReset();

    event EventHandler? IClientEvents.NetworkModuleProgrammingStarted { add => AddOpenedHandler(value); remove => RemoveOpenedHandler(value); }
    event EventHandler? IClientEvents.NetworkModuleProgrammingFinished { add => AddStartedHandler(value); remove => RemoveStartedHandler(value); }
    event EventHandler<LockRequest>? IClientEvents.NetworkModuleConnected { add => AddProgressedHandler(value); remove => RemoveProgressedHandler(value); }
    event EventHandler<LockRequest>? IClientEvents.NetworkModuleReplaced { add => AddCompletedHandler(value); remove => RemoveCompletedHandler(value); }
    event EventHandler? IClientEvents.NetworkModuleTasksCompleted { add => AddStoppedHandler(value); remove => RemoveHandler(ref networkModuleTasksCompleted, value); }
    event EventHandler<string>? IClientEvents.NetworkModuleInformationFailed { add => AddHandler(ref networkModuleInformationFailed, value); remove => RemoveHandler(ref networkModuleInformationFailed, value); }
    event EventHandler<LockRequest>? IClientEvents.NetworkModuleDisconnected { add => AddHandler(ref networkModuleDisconnected, value); remove => RemoveHandler(ref networkModuleDisconnected, value); }
    event EventHandler? IClientEvents.OnlineDeviceProgrammingFinished { add => AddHandler(ref onlineDeviceProgrammingFinished, value); remove => RemoveHandler(ref onlineDeviceProgrammingFinished, value); }
    event EventHandler<ConnectionState>? IClientEvents.ConnectionStateChanged { add => AddHandler(ref connectionStateChanged, value); remove => RemoveHandler(ref connectionStateChanged, value); }
    event EventHandler<DeviceExpectation>? IClientEvents.UnexpectedDeviceConnected { add => AddHandler(ref unexpectedDeviceConnected, value); remove => RemoveHandler(ref unexpectedDeviceConnected, value); }
    event EventHandler<LockRequest>? IClientEvents.LockRequested { add => AddHandler(ref lockRequested, value); remove => RemoveHandler(ref lockRequested, value); }
    event EventHandler<LockRequest>? IClientEvents.NetworkModuleChanged { add => AddHandler(ref networkModuleChanged, value); remove => RemoveHandler(ref networkModuleChanged, value); }
    event EventHandler? IClientEvents.OnlineDeviceProgrammingStarted { add => AddHandler(ref onlineDeviceProgrammingStarted, value); remove => RemoveHandler(ref onlineDeviceProgrammingStarted, value); }
    event EventHandler? IClientEvents.OnlineDeviceCompleted { add => AddRefreshed(value!); remove => RemoveRefreshed(value!); }
    event EventHandler<LogLevel>? IClientEvents.NetworkModuleProgressReported { add => AddKeyChanged(value!); remove => RemoveKeyChanged(value!); }

    void IClientEvents.OnNetworkModuleProgrammingStarted() => RaiseStarted();
    void IClientEvents.OnNetworkModuleProgrammingFinished() => RaiseStopped();
    void IClientEvents.OnNetworkModuleConnected(bool replaced, LockRequest request) => NotifyProgrammingRetry(replaced, request);
    void IClientEvents.OnNetworkModuleReplaced(LockRequest request) => RaiseProgressChanged(request);
    void IClientEvents.OnNetworkModuleDisconnected(LockRequest request) => RaiseFaulted(request);
    void IClientEvents.OnNetworkModuleTasksCompleted() => RaiseCompleted();
    void IClientEvents.OnNetworkModuleInformationFailed(string serialNumber) => RaiseMessageReceived2(serialNumber);
    void IClientEvents.OnNetworkModuleChanged(LockRequest request) => RaiseStateChanged(request);
    void IClientEvents.OnOnlineDeviceDetected(LockRequest request) => RaiseFailed(request);
    void IClientEvents.OnOnlineDeviceConnected(LockRequest request) => RaiseRetrying(request);
    void IClientEvents.OnOnlineDeviceProgrammingFinished() => RaiseReset();
    void IClientEvents.OnConnectionStateChanged(ConnectionState state) => RaiseItemLocked(state);
    void IClientEvents.OnUnexpectedDevice(DeviceExpectation expectation) => RaiseItemUnlocked(expectation);
    void IClientEvents.OnOnlineDeviceProgrammingStarted() => RaiseIdle();
    void IClientEvents.OnOnlineDeviceCompleted() => RaiseRefreshed();
    void IClientEvents.OnNetworkModuleProgress(object sender, LogLevel level) => RaiseKeyChanged(sender, level);

    event EventHandler<KeyType>? IClientEvents.KeyConnectionStateChanged { add => keyTypeChanged += value; remove => keyTypeChanged -= value; }
    event EventHandler<(string serialNumber, KeyType keyType)>? IClientEvents.KeyDetected { add => KeyAdded += value; remove => KeyAdded -= value; }
    event EventHandler<(string serialNumber, KeyType keyType)>? IClientEvents.KeyConnected { add => KeyUpdated += value; remove => KeyUpdated -= value; }
    event EventHandler<(string serialNumber, KeyType keyType)>? IClientEvents.KeyDetectionLost { add => KeyRemoved += value; remove => KeyRemoved -= value; }
    event EventHandler<(string serialNumber, KeyType keyType)>? IClientEvents.KeyConnectionLost { add => KeyLocked += value; remove => KeyLocked -= value; }
    event EventHandler<(string serialNumber, KeyType keyType)>? IClientEvents.KeyReplaced { add => KeyReleased += value; remove => KeyReleased -= value; }
    event EventHandler<(int current, int total)>? IClientEvents.KeyPackageTransferred { add => ProgressChanged += value; remove => ProgressChanged -= value; }
    event EventHandler<(int current, int total, int step)>? IClientEvents.KeyBatchProgress { add => AddHandler(ref keyBatchProgress, value); remove => RemoveHandler(ref keyBatchProgress, value); }
    event EventHandler<KeyRecord>? IClientEvents.KeyWritten { add => AddHandler(ref keyWritten, value); remove => RemoveHandler(ref keyWritten, value); }
    event EventHandler<ProgrammingException>? IClientEvents.KeyProgrammingFailed { add => AddHandler(ref keyProgrammingFailed, value); remove => RemoveHandler(ref keyProgrammingFailed, value); }
    event EventHandler<DeviceExpectation>? IClientEvents.UnexpectedKeyConnected { add => Notified += value; remove => Notified -= value; }
    event EventHandler? IClientEvents.KeyReportingFinished { add => AddHandler(ref keyReportingFinished, value); remove => RemoveHandler(ref keyReportingFinished, value); }

    void IClientEvents.ReportKeyType(KeyType keyType) => OnKeyPressed(keyType);
    void IClientEvents.OnKeyStateReported(bool success, KeyRecord key, bool replaced) => NotifyKeyRetry(success, key, replaced);
    void IClientEvents.OnKeyDetected(string serialNumber, KeyType keyType) => OnKeyAdded(serialNumber, keyType);
    void IClientEvents.OnKeyConnected(string serialNumber, KeyType keyType) => OnKeyUpdated(serialNumber, keyType);
    void IClientEvents.OnKeyDetectionLost(string serialNumber, KeyType keyType) => OnKeyRemoved(serialNumber, keyType);
    void IClientEvents.OnKeyConnectionLost(string serialNumber, KeyType keyType) => OnKeyLocked(serialNumber, keyType);
    void IClientEvents.OnKeyReplaced(string serialNumber, KeyType keyType) => OnKeyReleased(serialNumber, keyType);
    void IClientEvents.ReportKeyResult(DeviceExpectation expectation) => OnNotified(expectation);
    void IClientEvents.OnKeyPackageTransferred(int current, int total) => OnProgressChanged(current, total);
    void IClientEvents.OnKeyBatchProgress(int current, int total, int step) => OnRangeChanged(current, total, step);
    void IClientEvents.OnKeyWritten(KeyRecord key) => OnStateChanged(key);
    void IClientEvents.OnKeyProgrammingFailed(ProgrammingException exception, KeyRecord key) => OnFailed(exception, key);
    void IClientEvents.OnKeyProgrammingRetry(ProgrammingException exception, KeyRecord key) => OnErrorRaised(exception, key);
    void IClientEvents.FinishReporting() => OnCompleted();

    // The notices the main view (JaldaTraView) shows.
    public event EventHandler<TimePacketFailureCode>? TimePacketNotReceived;
    public event EventHandler<BlocklistProgrammingState>? BlocklistReceived;
    public event EventHandler<BlocklistProgrammingState>? DstReceived;
    public event EventHandler? AckPacketReadFromProgrammingKey;
    public event EventHandler<Exception>? AckPacketReadErrorFromProgrammingKey;
    public event EventHandler<IxneZoRestException>? ErrorSendingAckPacketToServer;

    void IClientEvents.OnTimePacketNotReceived(TimePacketFailureCode code) => TimePacketNotReceived?.Invoke(this, code);
    void IClientEvents.OnBlocklistReceived(object sender, BlocklistProgrammingState state) => BlocklistReceived?.Invoke(sender, state);
    void IClientEvents.OnDstReceived(object sender, BlocklistProgrammingState state) => DstReceived?.Invoke(sender, state);
}
