using System.Collections.Generic;
using System.Threading.Tasks;
using JaldaTra.Domain.Associations;
using JaldaTra.Domain.Associations.Get;
using JaldaTra.Domain.Common;

/// <summary>
/// Provides methods to manage users association in the remote source.
/// </summary>
internal class AssociationsProvider(IEndpointClientProvider endpointClientProvider) : IAssociationsProvider
{
    private RestApiClient Client => endpointClientProvider.GetPrimaryEndpoint();

    /// <summary>
    /// Gets all associations of the current user.
    /// </summary>
    public Task<PaginatedResponse<List<AssociationDto>>> GetAssociations()
    {
        return Client.GetAsync<PaginatedResponse<List<AssociationDto>>>(
            RemoteDataAccessRoute.Association.Get
        );
    }

    public Task DeleteCurrentUserSydetoId()
    {
        return Client.DeleteAsync(
           RemoteDataAccessRoute.Association.DeleteSydetoId
       );
    }
}
