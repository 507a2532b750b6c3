using System;
using JaldaTra.Shared;

/// <summary>
/// Represents a mechanism to pass a device state across events
/// </summary>
public sealed class DeviceStateEventArgs : EventArgs
{
    /// <summary>
    /// Represents the state 
    /// </summary>
    public DeviceState State { get; set; }
}
