using JaldaTra.Domain.AuditLogs.Get;

/// <summary>
/// Also a page reader, whose pages are lists of EligibleDevice rather than audit entries.
/// </summary>
public interface IAuditTrailService : IPageReader<List<EligibleDevice>>
{
    Task<IList<AuditTrailLogEntry>> GetAuditTrails(AuditTrailsQueryParameters queryParams);
    Task<IList<AuditTrailLogEntry>> GetAllAuditTrails();
    void ClearAuditTrails();
    bool HasAuditTrails();
}
