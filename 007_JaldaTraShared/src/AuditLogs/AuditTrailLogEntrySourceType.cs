/*
 * Marks an audit trail entry's source as Lock or Key, with Unknown at 2.
 */
namespace JaldaTra.Shared.AuditLogs;

public enum AuditTrailLogEntrySourceType
{
    Lock = 0,
    Key  = 1,

    Unknown = 2
}
