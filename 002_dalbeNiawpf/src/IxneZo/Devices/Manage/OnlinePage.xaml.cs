/*
 * Wizard input page that, on each grid resize, passes its relay locks items control and the new
 * width to AdjustWidth.
 */
using System.Windows;
using dalbeNia.wpf.IxneZo.Common.Controls.EditWizard;

namespace dalbeNia.wpf.IxneZo.Devices.Manage;

internal partial class OnlinePage : WizardInputPage
{
    public OnlinePage()
    {
        // Builds the XAML tree and assigns RelayLocksItemsControl, which the size handler needs.
        InitializeComponent();
    }
    
    private void Grid_OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        AdjustWidth(
            RelayLocksItemsControl,
            e.NewSize.Width);
    }
}
