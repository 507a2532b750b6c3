/*
 * Reads premises as PremiseSnapshot entries: one by id (which may return null), all of them, a
 * page, or a page with its total. It also returns premise counts, premise types and their count,
 * and time-zone mappings.
 */
namespace JaldaTra.Application.Premises;

public interface IPremiseQueries
{
    Task<PremiseSnapshot?> GetPremiseAsync(Guid id);
    Task<int> CountPremisesAsync();
    Task<List<PremiseSnapshot>> GetAllPremisesAsync();
    Task<List<PremiseSnapshot>> GetPremisesPageAsync(Domain.Common.PaginationQueryParameters queryParams);
    Task<PageWithTotal<List<PremiseSnapshot>>> GetPremisesPageWithTotalAsync(Domain.Common.PaginationQueryParameters paginationParams);
    Task<List<PremiseType>> GetPremiseTypesAsync();
    Task<int> CountPremiseTypesAsync();
    Task<List<TimeZoneMapping>> GetPremiseTimeZonesAsync();
}
