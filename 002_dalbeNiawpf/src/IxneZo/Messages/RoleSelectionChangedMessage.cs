/*
 * Describes a role by Guid with two flags, IsSelected and IsAdministratorRole, each fixed at
 * construction.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

internal class RoleSelectionChangedMessage(Guid roleId, bool isSelected, bool isAdministratorRole)
{
    public Guid RoleId => roleId;
    public bool IsSelected => isSelected;
    public bool IsAdministratorRole => isAdministratorRole;
}
