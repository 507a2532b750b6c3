/*
 * Builds the list of roles the current user may manage. Its currently active roles are fetched,
 * kept only when they carry both required rights, and mapped to role entries.
 */
using JaldaTra.Domain.Roles;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Shared.Roles;
using JaldaTra.Application.Common;

public class RoleQueryService(IPermissionChecker permissionChecker, IRolesProvider rolesProvider) : IKeyListProvider
{
    public async Task<List<IDataEntity>> GetKeyList()
    {
        var userId = permissionChecker.GetUserId();
        if (!permissionChecker.HasRole("ManageRoles"))
        {
            // Returning here means users without ManageRoles trigger no provider query at all.
            return [];
        }

        // Only currently active roles are requested, so expired or future roles never reach the
        // filter.
        var usersRolesDtos = (await rolesProvider.GetRolesByUserId(userId, new RoleValidityPeriodQueryParameters(ValidityPeriodStatus.CurrentlyActive, null))).Data;

        var manageableUserRoles = usersRolesDtos
            .Where(HasManageRights);

        // List<T> is invariant, so entries are cast to IDataEntity.
        return manageableUserRoles.Select(MapToUserRole).ToList().Cast<IDataEntity>().ToList();

        // A role qualifies only when it carries both rights; either one alone excludes it.
        static bool HasManageRights(UsersRolesDto usersRolesDto) =>
            usersRolesDto.UserRights.Contains("ManagePremises") && usersRolesDto.UserRights.Contains("ManageRoles");

        static RoleWithValidityPeriod MapToUserRole(UsersRolesDto usersRolesDto) => RoleMappings.ToUserRole(usersRolesDto);
    }
}
