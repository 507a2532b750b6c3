/*
 * Loads roles through roleProvider with HasUserRights forced off, keeps the parameters and
 * returned page tokens in fields, and maps results.
 */
using JaldaTra.Application.Roles;
using JaldaTra.Domain.Roles.Get;

public partial class RoleRepository : IRoleRepository
{
    public async Task<IEnumerable<RoleWithDetails>> GetRoles(
        RoleQueryParameters parameters)
    {
        parameters.HasUserRights = false;
        queryParameters = parameters;

        var result = await roleProvider.GetRoles(parameters);

        searchTerm = result.NextPageToken;
        filter = result.PrevPageToken;

        // Select is lazy, so ToRoleWithDetails runs only when the caller enumerates the returned
        // sequence.
        return result.Data.Select(r => r.ToRoleWithDetails());
    }
}
