/*
 * Maps premise operations onto REST endpoints through the gateway from the PageQueryClient base.
 * Each operation builds its route or request DTO and makes one GET, POST, PUT or DELETE call,
 * except GetPremises. GetPremises pages through the server results and merges every page into the
 * first response. Ids are placed directly in query strings, and the gateway's typed results are
 * passed back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JaldaTra.Domain;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Premises;
using JaldaTra.Domain.Premises.Common;
using JaldaTra.Domain.Premises.Create;
using JaldaTra.Domain.Premises.Get;
using JaldaTra.Domain.Premises.PremiseLinks.Create;
using JaldaTra.Domain.Premises.PremiseTypes.Create;
using JaldaTra.Domain.Premises.Update;
using JaldaTra.Domain.TimeZones.Get;
using JaldaTra.Shared.Premises;

internal class PremisesService : PageQueryClient, IPremisesProvider
{
    public PremisesService(IEndpointClientProvider clientProvider)
        : base(clientProvider)
    {
    }

    /// <summary>
    /// New premises are always created with IsPrivate set to false; privacy can only be set later
    /// through UpdatePremise. The node location goes into the manager tags as given.
    /// </summary>
    public Task<PersistedEntity> CreatePremise(string name, Guid premiseTypeId, NodeLocation nodeLocation, string timeZoneId, List<Guid> roleIds)
    {
        CreatePremiseDto value = new CreatePremiseDto
        {
            IsPrivate = false,
            Name = name,
            PremiseTypeId = premiseTypeId,
            TimeZoneId = timeZoneId,
            RoleIds = roleIds,
            Tags = new Tags
            {
                Manager = new ManagerProperties(nodeLocation)
            }
        };
        return GetGateway().PostTypedAsync<PersistedEntity>("premises/CreatePremise", value);
    }

    /// <summary>
    /// Unlike the other methods, this awaits the gateway call, so the caller gets its result or
    /// exception through this method's own task.
    /// </summary>
    public async Task<PremiseFullDto> GetPremise(Guid premiseId)
    {
        return await GetGateway().GetAsync<PremiseFullDto>($"premises/GetPremise?premiseId={premiseId}");
    }

    public Task<PersistedEntity> CreatePremiseLink(Guid sourceId, Guid targetId)
    {
        return GetGateway().PostTypedAsync<PersistedEntity>("premiseLinks/CreatePremiseLink", new CreatePremiseLinkDto
        {
            SourceId = sourceId,
            TargetId = targetId
        });
    }

    public Task<PersistedEntity> CreatePremiseType(string name, PremiseIcon icon)
    {
        // The icon is sent as its enum name from ToString, not as its numeric value.
        return GetGateway().PostTypedAsync<PersistedEntity>("premiseTypes/CreatePremiseType", new CreatePremiseTypeDto(name, icon.ToString()));
    }

    public Task DeletePremise(Guid premiseId)
    {
        return GetGateway().DeleteAsync($"premises/DeletePremise?premiseId={premiseId}");
    }

    public Task DeletePremiseLink(Guid premiseLinkId)
    {
        return GetGateway().DeleteAsync($"premiseLinks/DeletePremiseLink?premiseLinkId={premiseLinkId}");
    }

    public async Task<PaginatedResponse<GetPremisesResult>> GetPremises(PaginationQueryParameters queryParameters)
    {
        return await FetchPremisesPagesAsync("premises/GetPremises", queryParameters);
    }

    public Task<List<PremiseTypeDto>> GetPremiseTypes()
    {
        return GetGateway().GetAsync<List<PremiseTypeDto>>("premiseTypes/GetPremiseTypes");
    }

    /// <summary>
    /// The location's X and Y are copied into a new NodeLocation, so the DTO does not share the
    /// caller's instance.
    /// </summary>
    public Task UpdatePremise(Guid premiseId, string name, Guid premiseTypeId, NodeLocation nodeLocation, string timeZoneId, bool isPrivate)
    {
        UpdatePremiseDto value = new UpdatePremiseDto
        {
            IsPrivate = isPrivate,
            Name = name,
            PremiseTypeId = premiseTypeId,
            TimeZoneId = timeZoneId,
            Tags = new Tags
            {
                Manager = new ManagerProperties(new NodeLocation
                {
                    X = nodeLocation.X,
                    Y = nodeLocation.Y
                })
            }
        };
        return GetGateway().PutAsync($"premises/UpdatePremise?premiseId={premiseId}", value);
    }

    public Task<PaginatedResponse<List<PremiseTimeZoneDto>>> GetPremiseTimeZones()
    {
        return GetGateway().GetAsync<PaginatedResponse<List<PremiseTimeZoneDto>>>("premises/GetPremiseTimeZones");
    }

    /// <summary>
    /// Each extra page is requested by incrementing queryParameters.Page, so the caller's object is
    /// left advanced after the call.
    /// </summary>
    private async Task<PaginatedResponse<GetPremisesResult>> FetchPremisesPagesAsync(string requestPath, PaginationQueryParameters queryParameters)
    {
        if (queryParameters == null)
        {
            throw new ArgumentNullException("connectionChecker");
        }
        // The first request uses the parameters as given, and this response becomes the container
        // that later pages are appended to.
        PaginatedResponse<GetPremisesResult> combinedResult = await GetGateway().GetAsync<PaginatedResponse<GetPremisesResult>>(requestPath + queryParameters?.ToString());
        int totalCount = combinedResult.TotalCount;
        // No further requests are made if nothing matched, if the page size is at or below the
        // minimum, or if one page already holds every item.
        if (totalCount == 0 || queryParameters.PageSize <= QueryConstants.MinimumQueryPageSize || totalCount <= queryParameters.PageSize)
        {
            return combinedResult;
        }
        // For example, with 250 items and a page size of 100, the ceiling is 3. The loop then
        // fetches two more pages, Page+1 and Page+2.
        int ceiling = (int)Math.Ceiling((decimal)totalCount / (decimal)queryParameters.PageSize);
        int page = 0;
        int num = ceiling - 1;
        for (; page < num; page++)
        {
            queryParameters.Page++;
            PaginatedResponse<GetPremisesResult> paginatedResponse = await GetGateway().GetAsync<PaginatedResponse<GetPremisesResult>>(requestPath + queryParameters?.ToString());
            // All three lists are appended from every page, so the combined Data holds the links,
            // premises and types from all pages.
            combinedResult.Data.PremiseLinks.AddRange(paginatedResponse.Data.PremiseLinks);
            combinedResult.Data.Premises.AddRange(paginatedResponse.Data.Premises);
            combinedResult.Data.PremiseTypes.AddRange(paginatedResponse.Data.PremiseTypes);
        }
        // The merged result is reported as page 1 because it now stands for the whole set.
        combinedResult.Page = 1;
        return combinedResult;
    }
}
