/*
 * Reports a private premise id, its role id, a selected flag and linked user role ids, each
 * exposed exactly as passed in.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

internal class PrivatePremisesSelectionChangedMessage(Guid privatePremiseId, Guid privatePremiseRoleId, bool isSelected, IEnumerable<Guid> linkedUserRoles)
{
    public Guid PrivatePremiseId => privatePremiseId;

    public Guid PrivatePremiseRoleId => privatePremiseRoleId;

    public bool IsSelected => isSelected;

    public IEnumerable<Guid> LinkedUserRoles => linkedUserRoles;
}
