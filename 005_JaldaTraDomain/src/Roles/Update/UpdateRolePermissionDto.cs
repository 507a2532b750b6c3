/*
 * Carries a role's permissions; the list starts empty rather than null.
 */
using JaldaTra.Domain.Roles.Get;

namespace JaldaTra.Domain.Roles.Update;

public class UpdateRolePermissionDto
{
    public List<RolePermissionDto> Permissions { get; set; } = [];
}
