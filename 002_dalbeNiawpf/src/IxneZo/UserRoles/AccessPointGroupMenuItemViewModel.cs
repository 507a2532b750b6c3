/*
 * Models one entry of a hierarchical access point group menu: a header, an optional command, a
 * separator flag and a list of child entries of the same type, so the entries form a tree. Header
 * and IsSeparator call OnPropertyChanged only when the assigned value differs from the stored one.
 * The child list is created once and only its contents change. Clone builds a separate copy of the
 * tree.
 */
using dalbeNia.wpf.Common;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace dalbeNia.wpf.IxneZo.UserRoles
{
    public class AccessPointGroupMenuItemViewModel : ObservableValidatorBase, ICloneable
    {
        private string _header;
        private ICommand _command;
        private bool _isSeparator;
        /// <summary>
        /// Readonly and created in the constructor, so MenuItems is never null and bindings always
        /// see the same collection instance.
        /// </summary>
        private readonly ObservableCollection<AccessPointGroupMenuItemViewModel> _menuItems;

        public AccessPointGroupMenuItemViewModel()
        {
            _menuItems = new ObservableCollection<AccessPointGroupMenuItemViewModel>();
        }

        public string Header
        {
            get { return _header; }
            set
            {
                if (value == _header)
                {
                    return;
                }

                _header = value;
                OnPropertyChanged(nameof(Header));
            }
        }

        public ICommand Command
        {
            get { return _command; }
            set { _command = value; }
        }

        public bool IsSeparator
        {
            get { return _isSeparator; }
            set
            {
                if (value == _isSeparator)
                {
                    return;
                }

                _isSeparator = value;
                OnPropertyChanged(nameof(IsSeparator));
            }
        }

        public ObservableCollection<AccessPointGroupMenuItemViewModel> MenuItems
        {
            get { return _menuItems; }
        }

        public object Clone()
        {
            AccessPointGroupMenuItemViewModel clonedViewModel;

            clonedViewModel = new AccessPointGroupMenuItemViewModel()
            {
                Header = Header,
                IsSeparator = IsSeparator
            };

            // Each child is cloned recursively and added in order, so the copy keeps the
            // original's order at every level and holds no child objects of the original.
            foreach (AccessPointGroupMenuItemViewModel menuItem in MenuItems)
            {
                clonedViewModel.MenuItems.Add((AccessPointGroupMenuItemViewModel)menuItem.Clone());
            }

            return clonedViewModel;
        }
    }
}
