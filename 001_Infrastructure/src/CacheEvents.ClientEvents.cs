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
    event EventHandler? IClientEvents.ProgrammingConnected { add => AddProgrammingConnected(value!); remove => RemoveProgrammingConnected(value!); }
    event EventHandler? IClientEvents.ProgrammingDisconnected { add => AddProgrammingDisconnected(value!); remove => RemoveProgrammingDisconnected(value!); }
    event EventHandler<ProgrammingRequest>? IClientEvents.RequestReceived { add => AddRequestReceived(value!); remove => RemoveRequestReceived(value!); }
    event EventHandler? IClientEvents.ProgrammerReady { add => AddProgrammerReady(value!); remove => RemoveProgrammerReady(value!); }
    event EventHandler? IClientEvents.ProgrammingPrepared { add => AddProgrammingPrepared(value!); remove => RemoveProgrammingPrepared(value!); }
    event EventHandler? IClientEvents.ProgrammingStarted { add => AddProgrammingStarted(value!); remove => RemoveProgrammingStarted(value!); }
    event EventHandler? IClientEvents.ProgrammingFinished { add => AddProgrammingFinished(value!); remove => RemoveProgrammingFinished(value!); }
    event EventHandler<KeyRecord>? IClientEvents.KeyProgrammed { add => AddKeyProgrammed(value!); remove => RemoveKeyProgrammed(value!); }
    event EventHandler? IClientEvents.KeyProgrammingStarted { add => AddKeyProgrammingStarted(value!); remove => RemoveKeyProgrammingStarted(value!); }
    event EventHandler? IClientEvents.KeyProgrammingFinished { add => AddKeyProgrammingFinished(value!); remove => RemoveKeyProgrammingFinished(value!); }
    event EventHandler? IClientEvents.ProgrammingCancelled { add => AddProgrammingCancelled(value!); remove => RemoveProgrammingCancelled(value!); }
    event EventHandler<ProgrammingException>? IClientEvents.ProgrammingFailed { add => AddProgrammingFailed(value!); remove => RemoveProgrammingFailed(value!); }
    event EventHandler<LogLevel>? IClientEvents.ProgressReported { add => AddProgressReported(value!); remove => RemoveProgressReported(value!); }
    event EventHandler<DeviceConnectionInfo>? IClientEvents.DeviceInfoReceived { add => AddDeviceInfoReceived(value!); remove => RemoveDeviceInfoReceived(value!); }
    event EventHandler<SendCommandException>? IClientEvents.SendCommandFailed { add => AddSendCommandFailed(value!); remove => RemoveSendCommandFailed(value!); }
    event EventHandler<IxneZoRestException>? IClientEvents.RestFailed { add => AddRestFailed(value!); remove => RemoveRestFailed(value!); }
    event EventHandler<Exception>? IClientEvents.UnexpectedError { add => AddUnexpectedError(value!); remove => RemoveUnexpectedError(value!); }
    event EventHandler? IClientEvents.LockProgrammingStarted { add => AddLockProgrammingStarted(value!); remove => RemoveLockProgrammingStarted(value!); }
    event EventHandler<IxneZoRestException>? IClientEvents.LockRestFailed { add => AddLockRestFailed(value!); remove => RemoveLockRestFailed(value!); }
    event EventHandler<ProgrammingRequest>? IClientEvents.LockDisconnected { add => AddLockDisconnected(value); remove => RemoveLockDisconnected(value); }

    void IClientEvents.NotifyConnected() => RaiseProgrammingConnected();
    void IClientEvents.NotifyDisconnected() => RaiseProgrammingDisconnected();
    void IClientEvents.NotifyReady() => RaiseProgrammerReady();
    void IClientEvents.PrepareProgramming() => RaiseProgrammingPrepared();
    void IClientEvents.StartProgramming() => RaiseProgrammingStarted();
    void IClientEvents.StopProgramming() => RaiseProgrammingFinished();
    void IClientEvents.OnKeyProgrammed(KeyRecord key) => RaiseKeyProgrammed(key);
    void IClientEvents.OnKeyProgrammingStarted() => RaiseKeyProgrammingStarted();
    void IClientEvents.OnKeyProgrammingFinished() => RaiseKeyProgrammingFinished();
    void IClientEvents.OnProgrammingCancelled() => RaiseProgrammingCancelled();
    void IClientEvents.OnProgrammingProgress(object sender, LogLevel level) => RaiseProgressReported(sender, level);
    void IClientEvents.OnDeviceInfoReceived(object sender, DeviceConnectionInfo info) => RaiseDeviceInfoReceived(sender, info);
    void IClientEvents.OnSendCommandFailed(SendCommandException exception) => RaiseSendCommandFailed(exception);
    void IClientEvents.OnUnexpectedError(Exception exception) => RaiseUnexpectedError(exception);

    void IClientEvents.OnLockProgrammingStarted() => RaiseLockProgrammingStarted();
    void IClientEvents.OnLockRestFailed(IxneZoRestException exception) => RaiseLockRestFailed(exception);
    void IClientEvents.OnLockProgrammingError(Exception exception) => RaiseLockProgrammingError(exception);
    void IClientEvents.OnLockConnected(ProgrammingRequest request) => RaiseLockConnected(request);
    void IClientEvents.OnLockUpdated(ProgrammingRequest request) => RaiseRequestReceived(request);
    void IClientEvents.OnLockPackageTransferred(int current, int total) => RaiseLockPackageTransferred(current, total);
    void IClientEvents.OnLockProgrammingFinished() => RaiseLockProgrammingFinished();
    void IClientEvents.OnLockReplaced(ProgrammingRequest request) => RaiseLockReplaced(request);
    void IClientEvents.OnLockStateChanged(ProgrammingRequest request) => RaiseLockStateChanged(request);
    void IClientEvents.OnLockInformationFailed(string serialNumber) => RaiseLockInformationFailed(serialNumber);
    void IClientEvents.OnFirmwarePackageTransferred(int current, int total) => RaiseFirmwarePackageTransferred(current, total);
    void IClientEvents.OnLockDisconnected(ProgrammingRequest request) => RaiseLockDisconnected(request);
    void IClientEvents.OnRetryLoopDetected(ProgrammingRetryLoopEventArgs args) => RaiseRetryLoopDetected(args);

    // No piece holds a store for the stage, so it has its own; Reset raises the same store as
    // OnOnlineDeviceProgrammingFinished (RaiseOnlineDeviceProgrammingFinished).
    private EventHandler<ProgrammingStage>? stageChanged;

    event EventHandler<ProgrammingStage>? IClientEvents.StageChanged { add => AddHandler(ref stageChanged, value); remove => RemoveHandler(ref stageChanged, value); }

    void IClientEvents.OnProgrammingStageChanged(ProgrammingStage stage) => stageChanged?.Invoke(this, stage);

    void IClientEvents.Reset() => RaiseOnlineDeviceProgrammingFinished();

    event EventHandler? IClientEvents.NetworkModuleProgrammingStarted { add => AddNetworkModuleProgrammingStarted(value); remove => RemoveNetworkModuleProgrammingStarted(value); }
    event EventHandler? IClientEvents.NetworkModuleProgrammingFinished { add => AddNetworkModuleProgrammingFinished(value); remove => RemoveNetworkModuleProgrammingFinished(value); }
    event EventHandler<LockRequest>? IClientEvents.NetworkModuleConnected { add => AddNetworkModuleConnected(value); remove => RemoveNetworkModuleConnected(value); }
    event EventHandler<LockRequest>? IClientEvents.NetworkModuleReplaced { add => AddNetworkModuleReplaced(value); remove => RemoveNetworkModuleReplaced(value); }
    event EventHandler? IClientEvents.NetworkModuleTasksCompleted { add => AddNetworkModuleTasksCompleted(value); remove => RemoveHandler(ref networkModuleTasksCompleted, value); }
    event EventHandler<string>? IClientEvents.NetworkModuleInformationFailed { add => AddHandler(ref networkModuleInformationFailed, value); remove => RemoveHandler(ref networkModuleInformationFailed, value); }
    event EventHandler<LockRequest>? IClientEvents.NetworkModuleDisconnected { add => AddHandler(ref networkModuleDisconnected, value); remove => RemoveHandler(ref networkModuleDisconnected, value); }
    event EventHandler? IClientEvents.OnlineDeviceProgrammingFinished { add => AddHandler(ref onlineDeviceProgrammingFinished, value); remove => RemoveHandler(ref onlineDeviceProgrammingFinished, value); }
    event EventHandler<ConnectionState>? IClientEvents.ConnectionStateChanged { add => AddHandler(ref connectionStateChanged, value); remove => RemoveHandler(ref connectionStateChanged, value); }
    event EventHandler<DeviceExpectation>? IClientEvents.UnexpectedDeviceConnected { add => AddHandler(ref unexpectedDeviceConnected, value); remove => RemoveHandler(ref unexpectedDeviceConnected, value); }
    event EventHandler<LockRequest>? IClientEvents.LockRequested { add => AddHandler(ref lockRequested, value); remove => RemoveHandler(ref lockRequested, value); }
    event EventHandler<LockRequest>? IClientEvents.NetworkModuleChanged { add => AddHandler(ref networkModuleChanged, value); remove => RemoveHandler(ref networkModuleChanged, value); }
    event EventHandler? IClientEvents.OnlineDeviceProgrammingStarted { add => AddHandler(ref onlineDeviceProgrammingStarted, value); remove => RemoveHandler(ref onlineDeviceProgrammingStarted, value); }
    event EventHandler? IClientEvents.OnlineDeviceCompleted { add => AddOnlineDeviceCompleted(value!); remove => RemoveOnlineDeviceCompleted(value!); }
    event EventHandler<LogLevel>? IClientEvents.NetworkModuleProgressReported { add => AddNetworkModuleProgressReported(value!); remove => RemoveNetworkModuleProgressReported(value!); }

    void IClientEvents.OnNetworkModuleProgrammingStarted() => RaiseNetworkModuleProgrammingStarted();
    void IClientEvents.OnNetworkModuleProgrammingFinished() => RaiseNetworkModuleProgrammingFinished();
    void IClientEvents.OnNetworkModuleConnected(bool replaced, LockRequest request) => NotifyProgrammingRetry(replaced, request);
    void IClientEvents.OnNetworkModuleReplaced(LockRequest request) => RaiseNetworkModuleReplaced(request);
    void IClientEvents.OnNetworkModuleDisconnected(LockRequest request) => RaiseNetworkModuleDisconnected(request);
    void IClientEvents.OnNetworkModuleTasksCompleted() => RaiseNetworkModuleTasksCompleted();
    void IClientEvents.OnNetworkModuleInformationFailed(string serialNumber) => RaiseNetworkModuleInformationFailed(serialNumber);
    void IClientEvents.OnNetworkModuleChanged(LockRequest request) => RaiseNetworkModuleConnected(request);
    void IClientEvents.OnOnlineDeviceDetected(LockRequest request) => RaiseLockRequested(request);
    void IClientEvents.OnOnlineDeviceConnected(LockRequest request) => RaiseNetworkModuleChanged(request);
    void IClientEvents.OnOnlineDeviceProgrammingFinished() => RaiseOnlineDeviceProgrammingFinished();
    void IClientEvents.OnConnectionStateChanged(ConnectionState state) => RaiseConnectionStateChanged(state);
    void IClientEvents.OnUnexpectedDevice(DeviceExpectation expectation) => RaiseUnexpectedDeviceConnected(expectation);
    void IClientEvents.OnOnlineDeviceProgrammingStarted() => RaiseOnlineDeviceProgrammingStarted();
    void IClientEvents.OnOnlineDeviceCompleted() => RaiseOnlineDeviceCompleted();
    void IClientEvents.OnNetworkModuleProgress(object sender, LogLevel level) => RaiseNetworkModuleProgressReported(sender, level);

    event EventHandler<KeyType>? IClientEvents.KeyConnectionStateChanged { add => KeyConnectionStateChanged += value; remove => KeyConnectionStateChanged -= value; }
    event EventHandler<(string serialNumber, KeyType keyType)>? IClientEvents.KeyDetected { add => KeyDetected += value; remove => KeyDetected -= value; }
    event EventHandler<(string serialNumber, KeyType keyType)>? IClientEvents.KeyConnected { add => KeyConnected += value; remove => KeyConnected -= value; }
    event EventHandler<(string serialNumber, KeyType keyType)>? IClientEvents.KeyDetectionLost { add => KeyDetectionLost += value; remove => KeyDetectionLost -= value; }
    event EventHandler<(string serialNumber, KeyType keyType)>? IClientEvents.KeyConnectionLost { add => KeyConnectionLost += value; remove => KeyConnectionLost -= value; }
    event EventHandler<(string serialNumber, KeyType keyType)>? IClientEvents.KeyReplaced { add => KeyReplaced += value; remove => KeyReplaced -= value; }
    event EventHandler<(int current, int total)>? IClientEvents.KeyPackageTransferred { add => KeyPackageTransferred += value; remove => KeyPackageTransferred -= value; }
    event EventHandler<(int current, int total, int step)>? IClientEvents.KeyBatchProgress { add => AddHandler(ref keyBatchProgress, value); remove => RemoveHandler(ref keyBatchProgress, value); }
    event EventHandler<KeyRecord>? IClientEvents.KeyWritten { add => AddHandler(ref keyWritten, value); remove => RemoveHandler(ref keyWritten, value); }
    event EventHandler<ProgrammingException>? IClientEvents.KeyProgrammingFailed { add => AddHandler(ref keyProgrammingFailed, value); remove => RemoveHandler(ref keyProgrammingFailed, value); }
    event EventHandler<DeviceExpectation>? IClientEvents.UnexpectedKeyConnected { add => UnexpectedKeyConnected += value; remove => UnexpectedKeyConnected -= value; }
    event EventHandler? IClientEvents.KeyReportingFinished { add => AddHandler(ref keyReportingFinished, value); remove => RemoveHandler(ref keyReportingFinished, value); }

    void IClientEvents.ReportKeyType(KeyType keyType) => RaiseKeyConnectionStateChanged(keyType);
    void IClientEvents.OnKeyStateReported(bool success, KeyRecord key, bool replaced) => NotifyKeyRetry(success, key, replaced);
    void IClientEvents.OnKeyDetected(string serialNumber, KeyType keyType) => RaiseKeyDetected(serialNumber, keyType);
    void IClientEvents.OnKeyConnected(string serialNumber, KeyType keyType) => RaiseKeyConnected(serialNumber, keyType);
    void IClientEvents.OnKeyDetectionLost(string serialNumber, KeyType keyType) => RaiseKeyDetectionLost(serialNumber, keyType);
    void IClientEvents.OnKeyConnectionLost(string serialNumber, KeyType keyType) => RaiseKeyConnectionLost(serialNumber, keyType);
    void IClientEvents.OnKeyReplaced(string serialNumber, KeyType keyType) => RaiseKeyReplaced(serialNumber, keyType);
    void IClientEvents.ReportKeyResult(DeviceExpectation expectation) => RaiseUnexpectedKeyConnected(expectation);
    void IClientEvents.OnKeyPackageTransferred(int current, int total) => RaiseKeyPackageTransferred(current, total);
    void IClientEvents.OnKeyBatchProgress(int current, int total, int step) => RaiseKeyBatchProgress(current, total, step);
    void IClientEvents.OnKeyWritten(KeyRecord key) => RaiseKeyWritten(key);
    void IClientEvents.OnKeyProgrammingFailed(ProgrammingException exception, KeyRecord key) => RaiseKeyProgrammingFailed(exception, key);
    void IClientEvents.OnKeyProgrammingRetry(ProgrammingException exception, KeyRecord key) => RaiseKeyProgrammingRetry(exception, key);
    void IClientEvents.FinishReporting() => RaiseKeyReportingFinished();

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
