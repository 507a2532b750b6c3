namespace JaldaTra.Shared.NetworkModules;

/// <summary>
/// Audit trail collection interval NoSchedule, Day or Week, with Unknown at 3.
/// </summary>
public enum AuditTrailCollectionIntervalType
{
    NoSchedule = 0,
    Day        = 1,
    Week       = 2,

    Unknown = 3
}
