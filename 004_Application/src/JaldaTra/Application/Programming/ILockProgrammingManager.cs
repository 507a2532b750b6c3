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

    Task<string> ReadAuditTrail(string auditTrailReadPacket);
}
