/*
 * Reads roles from roleProvider and turns each one into a RoleWithDetails by calling
 * ToRoleWithDetails with null. The list queries build or change RoleQueryParameters and map the
 * Data of the result. LoadRole returns null for roles that are not assignable, and GetManyById
 * calls LoadRole for every id at the same time and drops those nulls.
 */
using JaldaTra.Application.Roles;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Shared;
using JaldaTra.Shared.Roles;
using JaldaTra.Application.Common;

public partial class RoleRepository : IRoleRepository
{
    public async Task<List<RoleWithDetails>> GetAllNonUserRights(RoleQueryParameters parameters)
    {
        // This changes the caller's object, so the passed parameters still have HasUserRights set
        // to false after the call.
        parameters.HasUserRights = false;
        var data = (await roleProvider.GetAllRoles(parameters)).Data;
        return [.. data.Select(r => r.ToRoleWithDetails(null))];
    }

    public async Task<IEnumerable<IDataEntity>> GetAllNonDefaultNonUserRights()
    {
        var parameters = new RoleQueryParameters()
        {
            Order = OrderBy.Desc,
            ManagementFilter = RoleManagementFilter.EditableEndUserRoles
        };

        var data = (await roleProvider.GetAllRoles(parameters)).Data;
        return data.Select(r => r.ToRoleWithDetails(null));
    }

    public async Task<RoleWithDetails> LoadRole(Guid id)
    {
        var role = await roleProvider.GetRole(id);

        if (role.Assignable)
            return role.ToRoleWithDetails(null);

        // A role that is not assignable yields null rather than an error, and GetManyById depends
        // on this to skip it.
        return null!;
    }

    public async Task<IEnumerable<RoleWithDetails>> GetManyById(IEnumerable<Guid> ids)
    {
        // Task.WhenAll keeps the order of ids, so the results follow the input order with skipped
        // ids removed. A repeated id is loaded and returned twice.
        var roleWithDetails = (await Task.WhenAll(ids.Select(LoadRole))).Where(r => r is not null);
        return roleWithDetails;
    }

    public async Task<IEnumerable<IDataEntity>> GetAllNonDefault()
    {
        var parameters = new RoleQueryParameters()
        {
            Order = OrderBy.Desc,
            ManagementFilter = RoleManagementFilter.AssignableEndUserRoles,
            RoleType = RoleType.Admin
        };

        var data = (await roleProvider.GetAllRoles(parameters)).Data;
        return data.Select(r => r.ToRoleWithDetails(null));
    }
}
