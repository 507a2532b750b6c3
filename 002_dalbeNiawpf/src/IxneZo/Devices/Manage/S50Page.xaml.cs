/*
 * A wizard input page that passes each new width of its grid to AdjustWidth for
 * CylinderExtensionTextBox.
 */
using System.Windows;
using System.Windows.Markup;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.IxneZo.Common.Controls.EditWizard;

namespace dalbeNia.wpf.IxneZo.Devices.Manage;

// ReSharper disable once RedundantExtendsListEntry
internal partial class S50Page : WizardInputPage
{
    public S50Page()
    {
        InitializeComponent();
    }

    private void Grid_OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // This runs on every grid resize, so the call always gets the grid's latest width.
        AdjustWidth(CylinderExtensionTextBox, e.NewSize.Width);
    }
}
