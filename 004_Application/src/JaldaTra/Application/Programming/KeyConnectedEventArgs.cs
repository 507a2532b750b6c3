using System;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;

namespace JaldaTra.Application.Programming;

public class KeyConnectedEventArgs(DeviceState deviceState, KeyType keyType) : EventArgs
{
    public DeviceState DeviceState { get; } = deviceState;

    public KeyType KeyType { get; } = keyType;
}
