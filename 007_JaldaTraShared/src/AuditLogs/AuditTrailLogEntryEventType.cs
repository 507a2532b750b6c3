/*
 * Lists the four audit trail event kinds, with Unknown at 4.
 */
namespace JaldaTra.Shared.AuditLogs;

public enum AuditTrailLogEntryEventType
{
    AccessGranted = 0,
    AccessDenied  = 1,
    Programmed    = 2,
    RelayInput    = 3,

    Unknown = 4
}
