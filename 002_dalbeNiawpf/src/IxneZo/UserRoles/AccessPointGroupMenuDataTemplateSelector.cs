/*
 * Chooses the WPF data template for each entry of an access point group menu. Entries of the menu
 * item view model get SeparatorTemplate when flagged as separators and MenuItemTemplate otherwise.
 * Anything else gets no template.
 */
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.UserRoles
{
    public class AccessPointGroupMenuDataTemplateSelector : DataTemplateSelector
    {
        private DataTemplate _menuItemTemplate;
        private DataTemplate _separatorTemplate;

        public DataTemplate MenuItemTemplate
        {
            get { return _menuItemTemplate; }
            set { _menuItemTemplate = value; }
        }

        public DataTemplate SeparatorTemplate
        {
            get { return _separatorTemplate; }
            set { _separatorTemplate = value; }
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            AccessPointGroupMenuItemViewModel menuItemViewModel;



            // The as cast yields null for items of any other type and for a null item, so both
            // reach the null return below.
            menuItemViewModel = item as AccessPointGroupMenuItemViewModel;

            if (menuItemViewModel is not null)
            {
                if (menuItemViewModel.IsSeparator)
                {
                    return SeparatorTemplate;
                }
                else
                {
                    return MenuItemTemplate;
                }
            }

            // A null result means this selector picks no template for the item.
            return null;
        }
    }
}
