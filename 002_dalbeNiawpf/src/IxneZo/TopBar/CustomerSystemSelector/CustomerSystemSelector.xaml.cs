/*
 * Lets the user pick a customer system from a list in a popup. A mouse-up on the list is traced
 * back to the item that was clicked, that item's CustomerSystemItem is handed to the view model's
 * SelectCustomerSystem, and the popup is then closed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using dalbeNia.wpf.IxneZo.Login;

namespace dalbeNia.wpf.IxneZo.TopBar.CustomerSystemSelector
{
    public partial class CustomerSystemSelector : UserControl
    {
        public CustomerSystemSelector()
        {
            InitializeComponent();
        }

        private void CustomerSystemListBox_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DependencyObject source = e.OriginalSource as DependencyObject;
            ListBoxItem? clickedItem = null;

            // The original source may be an element nested inside the item, so the code walks up
            // the visual tree until it reaches the enclosing ListBoxItem.
            while (source != null)
            {
                if (source is ListBoxItem listBoxItem)
                {
                    clickedItem = listBoxItem;
                    break;
                }
                source = VisualTreeHelper.GetParent(source);
            }

            // A click that lands outside any item, or with no matching data or view model, returns
            // early and leaves the popup open.
            if (clickedItem == null)
            {
                return;
            }

            var item = clickedItem.DataContext as CustomerSystemItem;
            if (item == null)
            {
                return;
            }

            var vm = DataContext as CustomerSystemSelectorViewModel;
            if (vm == null)
            {
                return;
            }

            vm.SelectCustomerSystem(item);
            CustomerSystemPopup.IsOpen = false;
        }
    }
}
