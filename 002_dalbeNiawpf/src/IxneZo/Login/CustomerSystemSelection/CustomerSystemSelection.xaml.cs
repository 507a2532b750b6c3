using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Login.CustomerSystemSelection;
#nullable disable

/// <summary>
/// Interaction logic for CustomerSystemSelection.xaml
/// </summary>
internal partial class CustomerSystemSelection : UserControl
{
    public CustomerSystemSelection()
    {
        InitializeComponent();
    }

    private void OtherOptionsButton_Click(object sender, RoutedEventArgs e)
    {
        if (sender is not Button { ContextMenu: not null } button) return;

        // Opened from code on left click, so PlacementTarget anchors the menu to this button.
        button.ContextMenu.PlacementTarget = button;
        button.ContextMenu.IsOpen = true;

        // Prevent click to propagate to the list selection
        e.Handled = true;
    }

    private void CustomerRadioButtonList_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // This also fires when the selection is cleared, leaving nothing to scroll to.
        if (CustomerRadioButtonList.SelectedItems.Count <= 0) return;

        // Ensure the selected item is scrolled into scrollview when visible
        object customerRadioButtonItem = CustomerRadioButtonList.SelectedItems[0];
        if (customerRadioButtonItem == null) return;
        CustomerRadioButtonList.ScrollIntoView(customerRadioButtonItem);
    }
}
