/*
 * Answers premise queries by calling the premises provider and converting its results into
 * application snapshots and types through PremiseMapping. The time zone listing also goes through
 * the injected time zone provider, which resolves each returned time zone id. The class keeps no
 * state between calls beyond the two providers set in the constructor.
 */
using JaldaTra.Application.Premises;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Premises;
using JaldaTra.Domain.TimeZones.Get;

public class PremiseQueries : IPremiseQueries
{
    protected readonly IPremisesProvider PremisesProvider;
    private readonly ITimeZoneProvider timeZoneResolver;

    public PremiseQueries(IPremisesProvider premisesProvider, ITimeZoneProvider timeZoneResolver)
    {
        this.PremisesProvider = premisesProvider;
        this.timeZoneResolver = timeZoneResolver;
    }

    public async Task<PremiseSnapshot> GetPremiseAsync(Guid premiseId)
    {
        var premise = await this.PremisesProvider.GetPremise(premiseId);
        return PremiseMapping.ToPremise(premise);
    }

    public async Task<int> CountPremisesAsync()
    {
        // Requesting one item on page one is enough to read TotalCount, so the whole collection is
        // not fetched just to count it.
        var premisesResponse = await this.PremisesProvider.GetPremises(new PaginationQueryParameters() { Page = 1, PageSize = 1 });
        return premisesResponse.TotalCount;
    }

    public async Task<List<PremiseSnapshot>> GetAllPremisesAsync()
    {
        // The result depends on whatever page and page size a default PaginationQueryParameters
        // carries.
        return await this.GetPremisesPageAsync(new PaginationQueryParameters());
    }

    public async Task<List<PremiseSnapshot>> GetPremisesPageAsync(PaginationQueryParameters paginationQueryParameters)
    {
        var premisesResponse = await this.PremisesProvider.GetPremises(paginationQueryParameters);

        return PremiseMapping.ToPremises(premisesResponse);
    }

    public async Task<PageWithTotal<List<PremiseSnapshot>>> GetPremisesPageWithTotalAsync(PaginationQueryParameters paginationQueryParameters)
    {
        var premisesPaginatedResponse = await this.PremisesProvider.GetPremises(paginationQueryParameters);

        var totalCount = premisesPaginatedResponse.TotalCount;
        var premises = PremiseMapping.ToPremises(premisesPaginatedResponse);
        // Only entries with IsPrivate set are kept from this page.
        var privatePremises = premises.Where(p => p.IsPrivate).ToList();

        // The reported total is the provider's total minus the private entries found on this page;
        // for example, a total of 50 with 3 private entries here gives 47.
        return new PageWithTotal<List<PremiseSnapshot>>(privatePremises, totalCount - privatePremises.Count);
    }

    public async Task<List<PremiseType>> GetPremiseTypesAsync()
    {
        var types = await this.PremisesProvider.GetPremiseTypes();
        return types.Select(t => PremiseMapping.ToApplicationPremiseType(t)).ToList();
    }

    public async Task<int> CountPremiseTypesAsync()
    {
        // The full type list is fetched and counted here, because no count-only call is used.
        var types = await this.PremisesProvider.GetPremiseTypes();
        return types.Count;
    }

    public async Task<List<TimeZoneMapping>> GetPremiseTimeZonesAsync()
    {
        var response = await this.PremisesProvider.GetPremiseTimeZones();
        return response.Data.Select(dto => this.ResolvePremiseTimeZone(dto)).ToList();
    }

    private TimeZoneMapping ResolvePremiseTimeZone(PremiseTimeZoneDto dto)
    {
        // The original id is kept alongside whatever the resolver returns for it.
        return new TimeZoneMapping(dto.TimeZoneId, this.timeZoneResolver.GetTimeZone(dto.TimeZoneId));
    }
}
