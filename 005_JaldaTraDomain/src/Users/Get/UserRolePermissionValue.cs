/*
 * Two permission outcomes for a user role, with Allow stored as 0 and Deny as 1.
 */
namespace JaldaTra.Domain.Users.Get;

public enum UserRolePermissionValue
{
    Allow = 0,
    Deny = 1,
}
