/*
 * Holds the shared 50-character upper limit on role names.
 */
namespace JaldaTra.Domain.Roles;

public static class RoleConstants
{
    public static readonly int MaximumRoleNameLength = 50;
}
