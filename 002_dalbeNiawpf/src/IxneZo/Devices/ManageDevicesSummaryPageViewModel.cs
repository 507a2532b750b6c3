/*
 * Summary step of the devices route, with the devices wizard user guide set when it is created.
 */
using dalbeNia.wpf.Controls.Wizard;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.Devices;

public class ManageDevicesSummaryPageViewModel : InformationBannerSummaryPageViewModel
{
    public ManageDevicesSummaryPageViewModel()
    {
        UserGuide = UserInterfaceConstants.DevicesWizardUserGuide;
    }
}
