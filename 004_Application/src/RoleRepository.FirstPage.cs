/*
 * Fetches a first page of roles with user rights, keeps the query and page tokens on the
 * repository, and returns the mapped roles.
 */
using System.Linq;
using System.Threading.Tasks;
using JaldaTra.Domain.Roles.Get;

public partial class RoleRepository : IRoleRepository
{
    public async Task<RoleListResult> GetRoles(int pageSize)
    {
        this.queryParameters = new RoleQueryParameters()
        {
            PageSize = pageSize,
            HasUserRights = true
        };

        var roles = await this.roleProvider.GetRoles(this.queryParameters);

        this.searchTerm = roles.NextPageToken;
        this.filter = roles.PrevPageToken;

        // The count is the number of roles on this page, not a total.
        return new RoleListResult(roles.Data.Count, roles.Data.Select(x => RoleMappings.ToRole(x)).ToList());
    }
}
