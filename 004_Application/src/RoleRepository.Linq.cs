/*
 * Pages through roles from roleProvider. LoadRoles fetches a page using the shared queryParameters
 * and stores its next and previous tokens in searchTerm and filter. The Next and Previous methods
 * copy one of those tokens into queryParameters.PageToken before loading again, so LoadRoles must
 * run first. While the needed token or queryParameters is null, they return empty results.
 */
using JaldaTra.Application.Roles;

public partial class RoleRepository : IRoleRepository
{
    public async Task<IEnumerable<RoleWithDetails>> LoadRoles()
    {
        // Llamamos al servicio
        var rolesResponse = await roleProvider.GetRoles(queryParameters);

        // Guardamos los tokens de pagina
        // para que el controlador pueda leerlos al terminar.
        searchTerm = rolesResponse.NextPageToken;
        filter = rolesResponse.PrevPageToken;

        // Select is deferred, so ToRoleWithDetails runs each time the caller enumerates the
        // result.
        var finalFullRoles = rolesResponse.Data.Select(role => role.ToRoleWithDetails());
        return finalFullRoles;
    }

    public async Task<IEnumerable<RoleWithDetails>> LoadNextRoles()
    {
        if (searchTerm == null || queryParameters == null)
        {
            return Array.Empty<RoleWithDetails>();
        }

        // PageToken stays set on the shared queryParameters, so later loads reuse it.
        queryParameters.PageToken = searchTerm;
        return await LoadRoles();
    }

    public async Task<RoleListResult> LoadPreviousSummary()
    {
        if (filter == null || queryParameters == null)
        {
            return new RoleListResult(0, new List<DataRecord>());
        }

        queryParameters.PageToken = filter;
        return await LoadSummary();
    }

    public async Task<IEnumerable<RoleWithDetails>> LoadPreviousRoles()
    {
        if (filter == null || queryParameters == null)
        {
            return Array.Empty<RoleWithDetails>();
        }

        queryParameters.PageToken = filter;
        return await LoadRoles();
    }
}
