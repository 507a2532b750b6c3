using JaldaTra.Domain.Roles.Get;
using JaldaTra.Shared.Roles;

/// <summary>
/// The administrator roles that the administrator-roles wizard of 002 edits, as rows with their
/// user rights and user count (RoleMappings.ToRole). Written for the wizard, which reads them but
/// did not declare them.
/// </summary>
public partial class RoleRepository : IRoleRepository
{
    public async Task<IEnumerable<DataRecord>> GetAdministratorRolesAsync()
    {
        var res = await roleProvider.GetAllRoles(new RoleQueryParameters
        {
            RoleType = RoleType.Admin,
        });

        return res.Data.Select(RoleMappings.ToRole);
    }

    /// <summary>
    /// The main user's role, which the wizard lists first; null when the server returns none.
    /// </summary>
    public async Task<DataRecord?> GetMainAdministratorRoleAsync()
    {
        var res = await roleProvider.GetAllRoles(new RoleQueryParameters
        {
            RoleType = RoleType.MainUser,
        });

        return res.Data.Select(RoleMappings.ToRole).FirstOrDefault();
    }
}
