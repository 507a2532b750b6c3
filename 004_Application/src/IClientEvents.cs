using JaldaTra.Application.Programming;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared.Keys;

/// <summary>
/// Declares both the events of a programming run and the methods that raise them, so whatever
/// drives the devices and whatever subscribes share one instance.
/// </summary>
public interface IClientEvents
{
    event EventHandler? ProgrammingConnected;

    event EventHandler? ProgrammingDisconnected;

    event EventHandler<ProgrammingRequest>? RequestReceived;

    event EventHandler? ProgrammerReady;

    event EventHandler<LockRequest>? LockRequested;

    event EventHandler? ProgrammingPrepared;

    event EventHandler? ProgrammingStarted;

    event EventHandler? ProgrammingFinished;

    event EventHandler<KeyRecord>? KeyProgrammed;

    event EventHandler? KeyProgrammingStarted;

    event EventHandler? KeyProgrammingFinished;

    event EventHandler? ProgrammingCancelled;

    event EventHandler<ProgrammingException>? ProgrammingFailed;

    /// <summary>
    /// Progress reports carry only a LogLevel, with no message text.
    /// </summary>
    event EventHandler<LogLevel>? ProgressReported;

    event EventHandler<DeviceConnectionInfo>? DeviceInfoReceived;

    event EventHandler<SendCommandException>? SendCommandFailed;

    event EventHandler<ProgrammingStage>? StageChanged;

    event EventHandler<IxneZoRestException>? RestFailed;

    event EventHandler<Exception>? UnexpectedError;

    void StartProgramming();

    void PrepareProgramming();

    void Reset();

    void NotifyConnected();

    void NotifyDisconnected();

    void NotifyReady();

    /// <summary>
    /// Tells subscribers that the programming keys changed (ManageProgrammingKeysWorker calls it
    /// before saving a key); the first commit called it without declaring it.
    /// </summary>
    void NotifyKeysChanged();

    void OnKeyProgrammed(KeyRecord key);

    void OnKeyProgrammingStarted();

    void OnKeyProgrammingFinished();

    void OnProgrammingCancelled();

    void OnProgrammingFailed(ProgrammingException exception);

    /// <summary>
    /// Takes the sender as a parameter, so the reported source need not be this object.
    /// </summary>
    void OnProgrammingProgress(object sender, LogLevel level);

    void OnDeviceInfoReceived(object sender, DeviceConnectionInfo info);

    void OnSendCommandFailed(SendCommandException exception);

    void OnProgrammingStageChanged(ProgrammingStage stage);

    void OnRestFailed(IxneZoRestException exception);

    void OnUnexpectedError(Exception exception);

    void StopProgramming();

    event EventHandler? LockProgrammingStarted;

    event EventHandler<Exception>? LockProgrammingError;

    event EventHandler<IxneZoRestException>? LockRestFailed;

    /// <summary>
    /// Transfer progress uses a named tuple of current and total counts, the same shape as the
    /// firmware and key transfer events.
    /// </summary>
    event EventHandler<(int current, int total)>? LockPackageTransferred;

    event EventHandler? LockProgrammingFinished;

    event EventHandler<ProgrammingRequest>? LockConnected;

    event EventHandler<ProgrammingRequest>? LockReplaced;

    event EventHandler<string>? LockInformationFailed;

    event EventHandler<(int current, int total)>? FirmwarePackageTransferred;

    event EventHandler<ProgrammingRequest>? LockStateChanged;

    event EventHandler<ProgrammingRequest>? LockDisconnected;

    event EventHandler<ProgrammingRetryLoopEventArgs>? RetryLoopDetected;

    void OnLockProgrammingStarted();

    void OnLockProgrammingError(Exception exception);

    void OnLockRestFailed(IxneZoRestException exception);

    void OnLockConnected(ProgrammingRequest request);

    void OnLockPackageTransferred(int current, int total);

    void OnLockProgrammingFinished();

    void OnLockReplaced(ProgrammingRequest request);

    void OnLockStateChanged(ProgrammingRequest request);

    void OnLockInformationFailed(string serialNumber);

    void OnFirmwarePackageTransferred(int current, int total);

    void OnLockDisconnected(ProgrammingRequest request);

    void OnLockUpdated(ProgrammingRequest request);

    void OnRetryLoopDetected(ProgrammingRetryLoopEventArgs args);

    event EventHandler? NetworkModuleProgrammingStarted;

    event EventHandler? NetworkModuleProgrammingFinished;

    event EventHandler<LockRequest>? NetworkModuleConnected;

    event EventHandler<LockRequest>? NetworkModuleReplaced;

    event EventHandler? NetworkModuleTasksCompleted;

    event EventHandler<string>? NetworkModuleInformationFailed;

    event EventHandler<LockRequest>? NetworkModuleDisconnected;

    event EventHandler? OnlineDeviceProgrammingFinished;

    event EventHandler<ConnectionState>? ConnectionStateChanged;

    event EventHandler<DeviceExpectation>? UnexpectedDeviceConnected;

    event EventHandler<LockRequest>? NetworkModuleChanged;

    event EventHandler? OnlineDeviceProgrammingStarted;

    event EventHandler? OnlineDeviceCompleted;

    event EventHandler<LogLevel>? NetworkModuleProgressReported;

    void OnNetworkModuleProgrammingStarted();

    /// <summary>
    /// The replaced flag comes with the request, and the interface also declares separate
    /// NetworkModuleConnected and NetworkModuleReplaced events.
    /// </summary>
    void OnNetworkModuleConnected(bool replaced, LockRequest request);

    void OnNetworkModuleProgrammingFinished();

    void OnNetworkModuleReplaced(LockRequest request);

    void OnNetworkModuleDisconnected(LockRequest request);

    void OnNetworkModuleTasksCompleted();

    void OnNetworkModuleInformationFailed(string serialNumber);

    void OnNetworkModuleChanged(LockRequest request);

    void OnOnlineDeviceDetected(LockRequest request);

    void OnOnlineDeviceProgrammingFinished();

    void OnConnectionStateChanged(ConnectionState state);

    void OnUnexpectedDevice(DeviceExpectation expectation);

    void OnOnlineDeviceConnected(LockRequest request);

    void OnOnlineDeviceProgrammingStarted();

    void OnOnlineDeviceCompleted();

    void OnNetworkModuleProgress(object sender, LogLevel level);

    event EventHandler<KeyType>? KeyConnectionStateChanged;

    /// <summary>
    /// Key detection events carry the serial number together with the KeyType as a named tuple, not
    /// a KeyRecord.
    /// </summary>
    event EventHandler<(string serialNumber, KeyType keyType)>? KeyDetected;

    event EventHandler<(string serialNumber, KeyType keyType)>? KeyConnected;

    event EventHandler<(string serialNumber, KeyType keyType)>? KeyDetectionLost;

    event EventHandler<(string serialNumber, KeyType keyType)>? KeyConnectionLost;

    event EventHandler<(string serialNumber, KeyType keyType)>? KeyReplaced;

    event EventHandler<DeviceExpectation>? UnexpectedKeyConnected;

    event EventHandler<(int current, int total)>? KeyPackageTransferred;

    /// <summary>
    /// Batch progress adds a step value to the current and total counts.
    /// </summary>
    event EventHandler<(int current, int total, int step)>? KeyBatchProgress;

    event EventHandler<KeyRecord>? KeyWritten;

    event EventHandler<ProgrammingException>? KeyProgrammingFailed;

    event EventHandler? KeyReportingFinished;

    void ReportKeyType(KeyType keyType);

    /// <summary>
    /// Success and replacement are passed as separate flags alongside the key record.
    /// </summary>
    void OnKeyStateReported(bool success, KeyRecord key, bool replaced);

    void OnKeyDetected(string serialNumber, KeyType keyType);

    void OnKeyConnected(string serialNumber, KeyType keyType);

    void OnKeyDetectionLost(string serialNumber, KeyType keyType);

    void OnKeyConnectionLost(string serialNumber, KeyType keyType);

    void OnKeyReplaced(string serialNumber, KeyType keyType);

    void ReportKeyResult(DeviceExpectation expectation);

    void OnKeyPackageTransferred(int current, int total);

    void OnKeyBatchProgress(int current, int total, int step);

    void OnKeyWritten(KeyRecord key);

    /// <summary>
    /// Failure and retry both take the exception together with the key record it concerns.
    /// </summary>
    void OnKeyProgrammingFailed(ProgrammingException exception, KeyRecord key);

    void OnKeyProgrammingRetry(ProgrammingException exception, KeyRecord key);

    void FinishReporting();

    /// <summary>
    /// A time packet did not reach the device; the code tells where it was lost.
    /// </summary>
    event EventHandler<TimePacketFailureCode>? TimePacketNotReceived;

    /// <summary>
    /// Raises TimePacketNotReceived (the device sessions call it when no time packet came from the
    /// server or sending it failed).
    /// </summary>
    void OnTimePacketNotReceived(TimePacketFailureCode code);

    /// <summary>
    /// A blocklist update was written to a lock or keys (the sender is the lock or the programming
    /// key manager).
    /// </summary>
    event EventHandler<BlocklistProgrammingState>? BlocklistReceived;

    /// <summary>
    /// A daylight-saving update was written to a lock (the sender is the lock manager).
    /// </summary>
    event EventHandler<BlocklistProgrammingState>? DstReceived;

    void OnBlocklistReceived(object sender, BlocklistProgrammingState state);

    void OnDstReceived(object sender, BlocklistProgrammingState state);

    /// <summary>
    /// The programming results (acknowledgement packets) were read from the programming key.
    /// </summary>
    event EventHandler? AckPacketReadFromProgrammingKey;

    void OnAckPacketReadFromProgrammingKey();

    event EventHandler<Exception>? AckPacketReadErrorFromProgrammingKey;

    /// <summary>
    /// The programming results read from the programming key could not be sent to the server.
    /// </summary>
    event EventHandler<IxneZoRestException>? ErrorSendingAckPacketToServer;

    void OnErrorSendingAckPacketToServer(IxneZoRestException exception);

    /// <summary>
    /// The slave programming key's notices, as the programming-keys wizard shows them
    /// (IProgrammingKeyProgrammingEventNotifier): a further key asked for, and a key that is not
    /// the one asked for or too old (expected and current firmware).
    /// </summary>
    event EventHandler<ProgrammingRequest>? SlaveProgrammingKeyRequested;

    /// <summary>
    /// Carries the lock system id of the key that was asked for, or empty when the connected key
    /// could not be read.
    /// </summary>
    event EventHandler<string?>? InvalidSlaveProgrammingKeyConnected;

    event EventHandler<(int expected, int current)>? OutdatedSlaveProgrammingKeyConnected;

    void OnSlaveProgrammingKeyRequested(ProgrammingRequest request);

    void OnInvalidSlaveProgrammingKeyConnected(string? lockSystemId);

    void OnOutdatedSlaveProgrammingKeyConnected(int expected, int current);

    /// <summary>
    /// The key fob and K5 key notices of a key's programming, as the user wizards show them
    /// (IApplicationEventNotifier): a key that is not empty, one that cannot be read for
    /// reprogramming, the wrong key, a key fob that is not assigned, and a key fob's or K5 key's
    /// firmware too old (its build, then the builds it needs).
    /// </summary>
    event EventHandler<(string label, KeyType keyType)>? NotEmptyKeyConnected;

    event EventHandler<(string label, KeyType keyType)>? InvalidKeyConnectedInReprogramming;

    event EventHandler<(string label, KeyType keyType)>? WrongKeyConnected;

    event EventHandler<(string label, KeyType keyType)>? WrongKeyFobConnectedInProgramming;

    event EventHandler<(int batchNo, int version)>? OldKeyFobConnected;

    event EventHandler<(int batchNo, int version, int deviceType)>? OldK5KeyConnected;

    void OnNotEmptyKeyConnected(string label, KeyType keyType);

    void OnInvalidKeyConnectedInReprogramming(string label, KeyType keyType);

    void OnWrongKeyConnected(string label, KeyType keyType);

    void OnWrongKeyFobConnectedInProgramming(string label, KeyType keyType);

    void OnOldKeyFobConnected(int batchNo, int version);

    void OnOldK5KeyConnected(int batchNo, int version, int deviceType);
}
