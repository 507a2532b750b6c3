/*
 * Summary step of the user roles wizard, preset with the same user guide as the done page.
 */
using dalbeNia.wpf.Controls.Wizard;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.UserRoles;

public class UserRolesSummaryPageViewModel: IxneZoSummaryPageViewModel
{
    public UserRolesSummaryPageViewModel()
    {
        UserGuide = UserInterfaceConstants.UserRolesWizardUserGuide;
    }
}
