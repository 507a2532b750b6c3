/*
 * The two states of the manage user roles page.
 */
namespace dalbeNia.wpf.IxneZo.UserRoles;

public enum ManageUserRolesPageState
{
    UserRolesManagement,
    PremiseSelection
}
