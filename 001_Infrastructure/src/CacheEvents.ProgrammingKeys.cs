using System;
using JaldaTra.Application.Programming;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared.Keys;

/// <summary>
/// The IClientEvents members that the programming key's flows raise: the programming-key
/// programming notices (ProgrammingWaiter for the first key, ProgrammingRunner for a slave key,
/// the waiters and the session steps), the key fob and K5 key notices (ProgrammingWorkflow) and the
/// acknowledgement packets.
/// </summary>
internal partial class CacheEvents
{
    public event EventHandler<ProgrammingRequest>? SingleProgrammingKeyRequested;

    public event EventHandler? SingleInvalidProgrammingKeyConnected;

    public event EventHandler? SingleInvalidFirstProgrammingKeyConnected;

    public event EventHandler<(int expected, int current)>? SingleOutdatedProgrammingKeyConnected;

    public event EventHandler<ProgrammingRequest>? SingleDisconnectProgrammingKeyRequested;

    public event EventHandler<ProgrammingRequest>? SlaveProgrammingKeyRequested;

    public event EventHandler<string?>? InvalidSlaveProgrammingKeyConnected;

    public event EventHandler<(int expected, int current)>? OutdatedSlaveProgrammingKeyConnected;

    public event EventHandler<ProgrammingRequest>? RemoveSlaveProgrammingKeyRequested;

    public event EventHandler<ProgrammingRequest>? ProgrammingKeyProgrammingStarted;

    void IClientEvents.OnSingleProgrammingKeyRequested(ProgrammingRequest request) => SingleProgrammingKeyRequested?.Invoke(this, request);

    void IClientEvents.OnSingleInvalidProgrammingKeyConnected() => SingleInvalidProgrammingKeyConnected?.Invoke(this, EventArgs.Empty);

    void IClientEvents.OnSingleInvalidFirstProgrammingKeyConnected() => SingleInvalidFirstProgrammingKeyConnected?.Invoke(this, EventArgs.Empty);

    void IClientEvents.OnSingleOutdatedProgrammingKeyConnected(int expected, int current) => SingleOutdatedProgrammingKeyConnected?.Invoke(this, (expected, current));

    void IClientEvents.OnSingleDisconnectProgrammingKeyRequested(ProgrammingRequest request) => SingleDisconnectProgrammingKeyRequested?.Invoke(this, request);

    void IClientEvents.OnSlaveProgrammingKeyRequested(ProgrammingRequest request) => SlaveProgrammingKeyRequested?.Invoke(this, request);

    void IClientEvents.OnInvalidSlaveProgrammingKeyConnected(string? lockSystemId) => InvalidSlaveProgrammingKeyConnected?.Invoke(this, lockSystemId);

    void IClientEvents.OnOutdatedSlaveProgrammingKeyConnected(int expected, int current) => OutdatedSlaveProgrammingKeyConnected?.Invoke(this, (expected, current));

    void IClientEvents.OnRemoveSlaveProgrammingKeyRequested(ProgrammingRequest request) => RemoveSlaveProgrammingKeyRequested?.Invoke(this, request);

    void IClientEvents.OnProgrammingKeyProgrammingStarted(ProgrammingRequest request) => ProgrammingKeyProgrammingStarted?.Invoke(this, request);

    public event EventHandler<(string label, KeyType keyType)>? NotEmptyKeyConnected;

    public event EventHandler<(string label, KeyType keyType)>? InvalidKeyConnectedInReprogramming;

    public event EventHandler<(string label, KeyType keyType)>? WrongKeyConnected;

    public event EventHandler<(string label, KeyType keyType)>? WrongKeyFobConnectedInProgramming;

    public event EventHandler<(int batchNo, int version)>? OldKeyFobConnected;

    public event EventHandler<(int batchNo, int version, int deviceType)>? OldK5KeyConnected;

    void IClientEvents.OnNotEmptyKeyConnected(string label, KeyType keyType) => NotEmptyKeyConnected?.Invoke(this, (label, keyType));

    void IClientEvents.OnInvalidKeyConnectedInReprogramming(string label, KeyType keyType) => InvalidKeyConnectedInReprogramming?.Invoke(this, (label, keyType));

    void IClientEvents.OnWrongKeyConnected(string label, KeyType keyType) => WrongKeyConnected?.Invoke(this, (label, keyType));

    void IClientEvents.OnWrongKeyFobConnectedInProgramming(string label, KeyType keyType) => WrongKeyFobConnectedInProgramming?.Invoke(this, (label, keyType));

    void IClientEvents.OnOldKeyFobConnected(int batchNo, int version) => OldKeyFobConnected?.Invoke(this, (batchNo, version));

    void IClientEvents.OnOldK5KeyConnected(int batchNo, int version, int deviceType) => OldK5KeyConnected?.Invoke(this, (batchNo, version, deviceType));

    void IClientEvents.OnAckPacketReadFromProgrammingKey() => AckPacketReadFromProgrammingKey?.Invoke(this, EventArgs.Empty);

    void IClientEvents.OnErrorSendingAckPacketToServer(IxneZoRestException exception) => ErrorSendingAckPacketToServer?.Invoke(this, exception);
}
