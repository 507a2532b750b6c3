/*
 * Names the private premises list boxes and classifies how roles differ across a selection.
 */
namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises;

internal enum PrivatePremisesListBoxType
{
    RolesListBox,
    LocksListBox
}

public enum RoleCombination
{
    SelectionHasIdenticalRoles,
    SelectionHasSingleDifferingRoles,
    SelectionHasDifferingRoles
}
