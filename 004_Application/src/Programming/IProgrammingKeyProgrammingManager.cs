using System;

namespace JaldaTra.Application.Programming;

/// <summary>
/// The programming key plugged into this computer.
/// </summary>
public interface IProgrammingKeyProgrammingManager
{
    event EventHandler<DeviceStateEventArgs> ProgrammingKeyConnected;

    event EventHandler ProgrammingKeyDisconnected;

    /// <summary>
    /// A request that the programming key made to the server failed (the top bar shows the network error).
    /// </summary>
    event EventHandler NetworkErrorOccurred;

    bool IsProgrammingKeyReady { get; }

    bool IsProgrammingKeyConnected();

    bool IsValidProgrammingKeyConnected();

    /// <summary>
    /// Clears the programming status the key held from before, as the main view does each time it opens.
    /// </summary>
    void ResetProgrammingStatus();
}
