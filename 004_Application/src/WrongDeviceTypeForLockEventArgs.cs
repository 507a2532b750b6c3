/*
 * Immutable event data pairing a connected device type with an optional lock label, which defaults
 * to null.
 */
using JaldaTra.Shared;
#nullable enable

public record WrongDeviceTypeForLockEventArgs(ConnectedDeviceType ConnectedDeviceType, string? ExpectedLockLabel = null);
