using System.Windows;
using System.Windows.Markup;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.App.Services;
using dalbeNia.wpf.Domain.Resources.Localize;
using dalbeNia.wpf.IxneZo.Common.Controls.DevicePage;
using dalbeNia.wpf.IxneZo.Common.Controls.EditWizard;
using dalbeNia.wpf.IxneZo.Common.Messages;
using dalbeNia.wpf.IxneZo.Common.ViewModel;
using dalbeNia.wpf.IxneZo.Locks.Manage;
using JaldaTra.Domain.Core;

namespace dalbeNia.wpf.IxneZo.Devices.Manage;

// ReSharper disable once RedundantExtendsListEntry
internal partial class S50Page : WizardInputPage
{
    public S50Page()
    {
        // Until this runs, CylinderExtensionTextBox is null and no resize handler is attached.
        InitializeComponent();
    }

    private void Grid_OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Only the extension box follows resizes; it gets the root Grid's new width, which can
        // differ from the page's own.
        AdjustWidth(CylinderExtensionTextBox, e.NewSize.Width);
    }
}
