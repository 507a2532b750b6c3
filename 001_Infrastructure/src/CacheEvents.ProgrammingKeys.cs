using System;
using JaldaTra.Application.Programming;
using JaldaTra.Domain.Common.Exceptions;

/// <summary>
/// The IClientEvents members that the programming key's flows raise: the programming-key
/// programming notices (ProgrammingWaiter for the first key, ProgrammingRunner for a slave key,
/// the waiters and the session steps), the time packet and the acknowledgement packets.
/// </summary>
internal partial class CacheEvents
{
    public event EventHandler<ProgrammingRequest>? SingleProgrammingKeyRequested;

    public event EventHandler? SingleInvalidProgrammingKeyConnected;

    public event EventHandler? SingleInvalidFirstProgrammingKeyConnected;

    public event EventHandler<(int expected, int current)>? SingleOutdatedProgrammingKeyConnected;

    public event EventHandler<ProgrammingRequest>? SingleDisconnectProgrammingKeyRequested;

    public event EventHandler<ProgrammingRequest>? SlaveProgrammingKeyRequested;

    public event EventHandler<string>? InvalidSlaveProgrammingKeyConnected;

    public event EventHandler<(int expected, int current)>? OutdatedSlaveProgrammingKeyConnected;

    public event EventHandler<ProgrammingRequest>? RemoveSlaveProgrammingKeyRequested;

    public event EventHandler<ProgrammingRequest>? ProgrammingKeyProgrammingStarted;

    void IClientEvents.OnSingleProgrammingKeyRequested(ProgrammingRequest request) => SingleProgrammingKeyRequested?.Invoke(this, request);

    void IClientEvents.OnSingleInvalidProgrammingKeyConnected() => SingleInvalidProgrammingKeyConnected?.Invoke(this, EventArgs.Empty);

    void IClientEvents.OnSingleInvalidFirstProgrammingKeyConnected() => SingleInvalidFirstProgrammingKeyConnected?.Invoke(this, EventArgs.Empty);

    void IClientEvents.OnSingleOutdatedProgrammingKeyConnected(int expected, int current) => SingleOutdatedProgrammingKeyConnected?.Invoke(this, (expected, current));

    void IClientEvents.OnSingleDisconnectProgrammingKeyRequested(ProgrammingRequest request) => SingleDisconnectProgrammingKeyRequested?.Invoke(this, request);

    void IClientEvents.OnSlaveProgrammingKeyRequested(ProgrammingRequest request) => SlaveProgrammingKeyRequested?.Invoke(this, request);

    void IClientEvents.OnInvalidSlaveProgrammingKeyConnected(string lockSystemId) => InvalidSlaveProgrammingKeyConnected?.Invoke(this, lockSystemId);

    void IClientEvents.OnOutdatedSlaveProgrammingKeyConnected(int expected, int current) => OutdatedSlaveProgrammingKeyConnected?.Invoke(this, (expected, current));

    void IClientEvents.OnRemoveSlaveProgrammingKeyRequested(ProgrammingRequest request) => RemoveSlaveProgrammingKeyRequested?.Invoke(this, request);

    void IClientEvents.OnProgrammingKeyProgrammingStarted(ProgrammingRequest request) => ProgrammingKeyProgrammingStarted?.Invoke(this, request);

    void IClientEvents.OnTimePacketNotReceived(TimePacketFailureCode code) => TimePacketNotReceived?.Invoke(this, code);

    void IClientEvents.OnAckPacketReadFromProgrammingKey() => AckPacketReadFromProgrammingKey?.Invoke(this, EventArgs.Empty);

    void IClientEvents.OnErrorSendingAckPacketToServer(IxneZoRestException exception) => ErrorSendingAckPacketToServer?.Invoke(this, exception);
}
