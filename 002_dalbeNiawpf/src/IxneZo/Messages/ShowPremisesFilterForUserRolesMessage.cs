/*
 * Holds a single Show flag, which stays fixed after construction.
 */
namespace dalbeNia.wpf.IxneZo.Messages;

internal class ShowPremisesFilterForUserRolesMessage(bool show)
{
    public bool Show => show;
}
