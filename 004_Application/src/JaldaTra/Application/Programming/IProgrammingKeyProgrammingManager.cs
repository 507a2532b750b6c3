using System;

namespace JaldaTra.Application.Programming;

/// <summary>
/// The programming key plugged into this computer.
/// </summary>
public interface IProgrammingKeyProgrammingManager
{
    event EventHandler<DeviceStateEventArgs> ProgrammingKeyConnected;

    event EventHandler ProgrammingKeyDisconnected;

    bool IsProgrammingKeyReady { get; }

    bool IsProgrammingKeyConnected();

    bool IsValidProgrammingKeyConnected();
}
