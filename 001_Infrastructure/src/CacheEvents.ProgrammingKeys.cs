using System;
using JaldaTra.Application.Programming;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared.Keys;

/// <summary>
/// The IClientEvents members that the programming key's flows raise: the slave programming key's
/// notices (ProgrammingRunner), the key fob and K5 key notices (ProgrammingWorkflow) and the
/// acknowledgement packets.
/// </summary>
internal partial class CacheEvents
{
    public event EventHandler<ProgrammingRequest>? SlaveProgrammingKeyRequested;

    public event EventHandler<string?>? InvalidSlaveProgrammingKeyConnected;

    public event EventHandler<(int expected, int current)>? OutdatedSlaveProgrammingKeyConnected;

    void IClientEvents.OnSlaveProgrammingKeyRequested(ProgrammingRequest request) => SlaveProgrammingKeyRequested?.Invoke(this, request);

    void IClientEvents.OnInvalidSlaveProgrammingKeyConnected(string? lockSystemId) => InvalidSlaveProgrammingKeyConnected?.Invoke(this, lockSystemId);

    void IClientEvents.OnOutdatedSlaveProgrammingKeyConnected(int expected, int current) => OutdatedSlaveProgrammingKeyConnected?.Invoke(this, (expected, current));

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
