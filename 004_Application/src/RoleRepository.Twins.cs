using JaldaTra.Application.Roles;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Shared;
using JaldaTra.Shared.Roles;
using System.Linq;

// Moved out of RoleRepository.UserRoles.cs: twins of LoadRoles() in RoleRepository.Linq.cs and of
// LoadSummary() in RoleRepository.Paging.cs (same names and parameters, other results).
public partial class RoleRepository : IRoleRepository
{
    public async Task<IEnumerable<DataRecord>> LoadRoles()
    {
        var cameras = await roleProvider.GetAllRoles(new RoleQueryParameters
        {
            Order = OrderBy.Asc,
            RoleType = RoleType.Camera,
            ManagementFilter = RoleManagementFilter.AssignableEndUserRoles,
        });

        return cameras.Data.Select(MapRoleToItem);
    }

    public async Task<IEnumerable<RoleWithDetails>> LoadSummary()
    {

        var locks = await roleProvider.GetAllRoles(new RoleQueryParameters
        {
            Order = OrderBy.Asc,
            RoleType = RoleType.Lock,
            ManagementFilter = RoleManagementFilter.None
        });

        // Only locks whose PermissionName is exactly "Online" pass, compared case-sensitively.
        return locks.Data.Where(l => l.PermissionName == "Online").Select(l => new RoleWithDetails(l.RoleType, l.RoleIdentifier, l.Address, l.PermissionName, l.IsAssigned));
    }
}
