using System.Linq;
using JaldaTra.Application.Common;
using JaldaTra.Presentation;
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Devices;

/// <summary>
/// Interaction logic for ManageDevicesPage.xaml
/// </summary>
internal partial class ManageDevicesPage : UserControl
{
    public ManageDevicesPage()
    {
        InitializeComponent();
    }

    private void ManageDevicesPage_OnUnloaded(object sender, RoutedEventArgs e)
    {
        if (DataContext is ManageDevicesPageViewModel viewModel)
        {
            viewModel.Dispose();
        }
    }

    private void PremiseFilterComboBox_OnLostFocus(object sender,
                                                   RoutedEventArgs e)
    {
        //The lost focus function is also called when ItemsSource is defined, so we need to check if there is any item selected
        //to avoid the comboBox to be emptied
        if (sender is not ComboBox comboBox)
        {
            return;
        }
        // Either an empty text or a missing selection triggers the fallback below.
        if (!string.IsNullOrEmpty(comboBox.Text) && comboBox.SelectedItem != null)
        {
            return;
        }

        // With an empty filter list this sets null and leaves the text unchanged.
        comboBox.SelectedItem =
            ((ManageDevicesPageViewModel)DataContext).AllPremisesInFilterList.FirstOrDefault();
        if (comboBox.SelectedItem != null)
        {
            // Selected items must be IDataEntity, or this cast throws.
            comboBox.Text =
                ((IDataEntity)comboBox.SelectedItem).Name;
        }
    }
}
