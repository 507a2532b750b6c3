/*
 * Sets the lock groups wizard user guide on the summary page as soon as the page is constructed.
 */
using dalbeNia.wpf.Controls.Wizard;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.Devices.LockGroups.Manage
{
    public partial class ManageLockGroupsSummaryPageViewModel : InformationBannerSummaryPageViewModel
    {
        public ManageLockGroupsSummaryPageViewModel()
        {
            UserGuide = UserInterfaceConstants.LockGroupsWizardUserGuide;
        }
    }
}
