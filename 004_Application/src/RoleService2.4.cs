using JaldaTra.Application.Roles;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Shared;
using JaldaTra.Shared.Roles;
using System.Linq;

public partial class RoleService2 : IRoleRepository
{
    public async Task<IEnumerable<RoleWithValidityPeriod>> SearchUserRoles(Guid userId, RoleType? roleType)
    {
        var response = await roleProvider.GetRolesByUserId(userId, new RoleValidityPeriodQueryParameters(
                status: ValidityPeriodStatus.Any,
                managementFilter: RoleManagementFilter.EditableEndUserRoles
                ));

        // A null roleType is compared like any other value, not read as "all types", so roles with
        // a set type are dropped.
        return response.Data.Where(r => r.RoleType == roleType).Select(MapUserRolesSecondary);
    }

    public async Task<List<RoleWithValidityPeriod>> GetByUserId(Guid userId)
    {
        // A null managementFilter lists roles regardless of management rights; system roles are
        // removed after the call.
        var response = await roleProvider.GetRolesByUserId(userId, new RoleValidityPeriodQueryParameters(
                status: ValidityPeriodStatus.Any,
                managementFilter: null
                ));

        return response.Data.Where(IsNotSystemRole).Select(MapUserRole).ToList();
    }

    public async Task<IList<RoleSummary>> LoadPremises(Guid roleId)
    {
        var role = await GetRoleWithDetails(roleId);

        // One summary per lock of the role, each built with the same role.
        return role.AllLocks.Select(l => CreateUserRole(role, l)).ToList();
    }
}
