/*
 * Wizard summary page that inherits all behaviour from IxneZoSummaryPageViewModel and only points
 * UserGuide at the programming keys guide constant.
 */
using JaldaTra.Presentation;
using dalbeNia.wpf.Controls.Wizard;

namespace dalbeNia.wpf.IxneZo.ProgrammingKeys.Manage;

public class ManageProgrammingKeysSummaryPageViewModel : IxneZoSummaryPageViewModel
{
    public ManageProgrammingKeysSummaryPageViewModel()
    {
        UserGuide = UserInterfaceConstants.ProgrammingKeysWizardUserGuide;
    }
}
