using JaldaTra.Application.Roles;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Shared;
using JaldaTra.Shared.Roles;
using System.Linq;

public partial class RoleRepository : IRoleRepository
{
    public async Task<IEnumerable<RoleWithValidityPeriod>> SearchUserRoles(Guid userId, RoleType? roleType)
    {
        var response = await roleProvider.GetRolesByUserId(userId, new RoleValidityPeriodQueryParameters(
                validityPeriodStatus: ValidityPeriodStatus.Any,
                roleManagementFilter: RoleManagementFilter.EditableEndUserRoles
                ));

        // A null roleType is compared like any other value, not read as "all types", so roles with
        // a set type are dropped.
        return response.Data.Where(r => r.Type == roleType).Select(RoleMappings.ToUserRole);
    }

    public async Task<List<RoleWithValidityPeriod>> GetByUserId(Guid userId)
    {
        // A null managementFilter lists roles regardless of management rights; system roles are
        // removed after the call.
        var response = await roleProvider.GetRolesByUserId(userId, new RoleValidityPeriodQueryParameters(
                validityPeriodStatus: ValidityPeriodStatus.Any,
                roleManagementFilter: null
                ));

        return response.Data.Where(IsNotSystemRole).Select(RoleMappings.ToUserRole).ToList();
    }

    /// <summary>
    /// The main-user role is the system's own role of a user; GetByUserId leaves it out. Written
    /// for that call, which uses it but the first commit did not declare it.
    /// </summary>
    private static bool IsNotSystemRole(UsersRolesDto role) => role.Type != RoleType.MainUser;

    public async Task<IList<RoleSummary>> LoadPremises(Guid roleId)
    {
        var role = await GetRoleWithDetails(roleId);

        // One summary per lock of the role, each built with the same role.
        return role.AllLocks.Select(l => new RoleSummary(l.Id, l.Name, role)).ToList();
    }
}
