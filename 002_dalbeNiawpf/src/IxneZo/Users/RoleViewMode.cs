/*
 * Display modes for a role: user, shared or administrator.
 */
namespace dalbeNia.wpf.IxneZo.Users;

public enum RoleViewMode
{
    UserRole,
    Shared,
    AdministratorRole
}
