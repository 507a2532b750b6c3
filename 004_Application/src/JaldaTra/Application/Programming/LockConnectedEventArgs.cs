using System;
using JaldaTra.Shared;

namespace JaldaTra.Application.Programming;

public class LockConnectedEventArgs(DeviceState connectState, string? serialNumber) : EventArgs
{
    public DeviceState ConnectState { get; } = connectState;

    public string? SerialNumber { get; } = serialNumber;
}
