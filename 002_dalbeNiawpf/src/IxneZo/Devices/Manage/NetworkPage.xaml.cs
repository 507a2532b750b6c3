/*
 * Code-behind for a network settings wizard page. Its only logic passes the serial-number panel's
 * new width to both key text boxes whenever that panel resizes.
 */
using System.Windows;
using System.Windows.Controls;
using dalbeNia.wpf.IxneZo.Common.Controls;
using dalbeNia.wpf.IxneZo.Common.Controls.EditWizard;

namespace dalbeNia.wpf.IxneZo.Devices.Manage;

internal partial class NetworkPage : WizardInputPage
{
    public NetworkPage()
    {
        InitializeComponent();
    }

    private void SerialNumberWrapPanel_OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Both boxes get the same panel width, so they resize together.
        ServerPublicKeyTextBox.AdjustWidth(e.NewSize.Width);
        PublicKeyTextBox.AdjustWidth(e.NewSize.Width);
    }
}
