namespace JaldaTra.Shared.Locks;

/// <summary>
/// Lock task kinds, numbered from 1, so the default value zero has no named member.
/// </summary>
public enum LockTaskType
{
    ReadAuditTrail = 1,

    Unknown = 2
}
