using System;
using JaldaTra.Shared.Keys;
using JaldaTra.Shared.Locks;

namespace JaldaTra.Application.Programming;

/// <summary>
/// A key as the clear-key dialog hands it to the programming queue.
/// </summary>
public sealed class ProgrammingForm(
    Guid keyId,
    KeyType keyType,
    DeviceType deviceType,
    string activationCode,
    Guid lockCustomerId,
    KeyProgrammingState state,
    bool isClearing,
    Guid? locationId)
{
    public Guid KeyId { get; } = keyId;

    public KeyType KeyType { get; } = keyType;

    public DeviceType DeviceType { get; } = deviceType;

    public string ActivationCode { get; } = activationCode;

    public Guid LockCustomerId { get; } = lockCustomerId;

    public KeyProgrammingState State { get; } = state;

    public bool IsClearing { get; } = isClearing;

    public Guid? LocationId { get; } = locationId;
}
