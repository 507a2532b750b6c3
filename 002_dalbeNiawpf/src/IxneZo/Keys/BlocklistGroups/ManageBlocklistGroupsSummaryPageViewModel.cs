/*
 * Summary step of the blocklist groups wizard, which sets its user guide to the blocking groups
 * wizard guide when constructed.
 */
using dalbeNia.wpf.Controls.Wizard;
using JetBrains.Annotations;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.Keys.BlocklistGroups
{
    public class ManageBlocklistGroupsSummaryPageViewModel : IxneZoSummaryPageViewModel
    {
        public ManageBlocklistGroupsSummaryPageViewModel()
        {
            UserGuide = UserInterfaceConstants.ManagerKeyBlockingGroupsWizard;
        }
    }
}
