/*
 * Code-behind for a WizardInputPage subclass whose content is defined in XAML; this part adds only
 * the constructor.
 */
namespace dalbeNia.wpf.IxneZo.Devices.Program;

using System.Windows;
using dalbeNia.wpf.IxneZo.Common.Controls.EditWizard;

internal partial class DevicesRequiringAdditionalInfo : WizardInputPage
{
    // --------------------------------------------------------------------------------------------------------------------
    public DevicesRequiringAdditionalInfo()
    {
        // Loads the XAML markup, which must happen before any named element on the page is used.
        this.InitializeComponent();
    }
    // --------------------------------------------------------------------------------------------------------------------
}
