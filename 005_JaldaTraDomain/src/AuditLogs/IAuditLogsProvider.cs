/*
 * Declares sending the full audit-trail packet for a serial number, and querying audit trails into
 * a token-paged result.
 */
using JaldaTra.Domain.AuditLogs.Get;
using JaldaTra.Domain.Common;

namespace JaldaTra.Domain.AuditLogs;

public interface IAuditLogsProvider
{
    Task SendFullAuditTrails(string serialNumber, string packet);
    Task<TokenPagedResult<AuditTrailDto>> GetAuditTrails(AuditTrailsQueryParameters parameters);
}
