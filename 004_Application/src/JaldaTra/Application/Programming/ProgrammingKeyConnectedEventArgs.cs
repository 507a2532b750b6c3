using System;
using JaldaTra.Shared;

namespace JaldaTra.Application.Programming;

public class ProgrammingKeyConnectedEventArgs(DeviceState deviceState) : EventArgs
{
    public DeviceState DeviceState { get; } = deviceState;
}
