namespace dalbeNia.wpf.IxneZo.AdministratorRoles.Manage;

/// <summary>
/// Available page states for the administrator roles management page.
/// </summary>
public enum ManageAdministratorRolesPageState
{
    /// <summary>
    /// The page is currently displaying the administrator roles management.
    /// </summary>
    AdministratorRoleManagement = 0,

    /// <summary>
    /// The page is currently displaying the premise selection.
    /// </summary>
    PremiseSelection = 1
}
