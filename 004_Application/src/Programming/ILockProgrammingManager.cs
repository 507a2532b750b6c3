using System;
using System.Threading.Tasks;

namespace JaldaTra.Application.Programming;

/// <summary>
/// The lock touching the programming key, as the audit-trail and clear-locks dialogs watch it.
/// </summary>
public interface ILockProgrammingManager
{
    event EventHandler<DeviceLockEventArgs> LockConnected;

    event EventHandler LockDisconnected;

    bool IsLockConnected(bool viaProgrammingKey);

    bool IsLockTouching();

    bool IsProgrammingKeyConnected();

    bool IsProgrammingKeyProgrammer();

    string GetLockSerialNumber();

    /// <summary>
    /// The record and the read-out of the lock with this serial number; null when no lock of the
    /// system has it.
    /// </summary>
    Task<ConnectedLockInformation?> GetLockInformationAsync(string serialNumber);

    Task<string> ReadAuditTrail(string auditTrailReadPacket);
}
