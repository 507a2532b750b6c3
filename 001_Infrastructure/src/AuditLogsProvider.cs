using System.Threading.Tasks;
using JaldaTra.Domain.AuditLogs;
using JaldaTra.Domain.AuditLogs.Get;
using JaldaTra.Domain.AuditLogs.Post;
using JaldaTra.Domain.Common;

/// <summary>
/// Provides methods to interact with remote audit logs, including paginated retrieval and upload of full audit trails.
/// </summary>
internal class AuditLogsProvider(IEndpointClientProvider endpointClientProvider)
    : PageQueryClient(endpointClientProvider), IAuditLogsProvider
{
    public async Task<TokenPagedResult<AuditTrailDto>> GetAuditTrails(AuditTrailsQueryParameters parameters)
    {
        return await GetGateway().GetAsync<TokenPagedResult<AuditTrailDto>>(
            RemoteDataAccessRoute.AuditLogs.Get + parameters?.ToString()
        );
    }

    /// <summary>
    /// Sends audit trail data for a specific lock to the remote server.
    /// </summary>
    /// <param name="serialNumber">The serial number of the device generating the audit trail.</param>
    /// <param name="packet">The serialized audit trail data.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    public Task SendFullAuditTrails(string serialNumber, string packet)
    {
        var fullAuditTrails = new FullAuditTrailsDto
        {
            LockSerialNumber = serialNumber,
            Packet = packet,
        };

        return GetGateway().PostAsync(
            RemoteDataAccessRoute.AuditLogs.SendAll,
            fullAuditTrails
        );
    }
}
