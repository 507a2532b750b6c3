/*
 * Code-behind for a wizard input page that only handles view concerns. Whenever the grid resizes,
 * the separator is sized from the grid's new width. Whenever the page gets a new data context, it
 * scrolls back to the top.
 */
using System.Windows;
using System.Windows.Controls;
using dalbeNia.wpf.IxneZo.Common.Controls;
using dalbeNia.wpf.IxneZo.Common.Controls.AutoCompleteComboBox;
using dalbeNia.wpf.IxneZo.Common.Controls.EditWizard;

namespace dalbeNia.wpf.IxneZo.Devices.Manage;

/// <summary>
///     Interaction logic for ManageDevicePage.xaml
/// </summary>
internal partial class ManageDevicePage : WizardInputPage
{
    public ManageDevicePage()
    {
        InitializeComponent();
    }

    private void Grid_OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        Separator1.AdjustWidth(e.NewSize.Width);
    }

    private void ManageDevicePage_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Runs each time the page is rebound, so newly shown data starts at the top instead of
        // keeping the previous item's scroll offset.
        ScrollViewer.ScrollToTop();
    }
}
