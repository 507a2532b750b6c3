/*
 * Summary page identical to its base except that UserGuide points at the program-devices wizard
 * guide.
 */
using dalbeNia.wpf.Controls.Wizard;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.Devices.Program;

public class ProgramLocksSummaryPageViewModel : IxneZoSummaryPageViewModel
{
    public ProgramLocksSummaryPageViewModel()
    {
        UserGuide = UserInterfaceConstants.ProgramDevicesWizardUserGuide;
    }
}
