using System;
using System.Threading.Tasks;

namespace JaldaTra.Application.Programming;

/// <summary>
/// The key fob (or Bluetooth key) held to the programming key.
/// </summary>
public interface IKeyProgrammingManager
{
    event EventHandler<DeviceConnectedEventArgs> KeyFobConnected;

    event EventHandler KeyFobDisconnected;

    bool IsProgrammingKeyConnected { get; }

    bool IsKeyConnected { get; }

    bool IsBluetoothK5Key { get; }

    bool SkipKeyProgramming { get; }

    string? ConnectedKeyLabel { get; }

    Guid? ConnectedProgrammingKeyId { get; }

    bool IsAnyDeviceConnected();

    string GetSerialNumber();

    Task<string> ReadSydetoDataFromAuditMemoryAsync(string auditTrailReadPacket);
}
