/*
 * Runs a user list page and controls how right-clicks on its data grid behave. A right-button
 * press walks up the visual tree to the clicked row and adjusts the selection. A press on empty
 * space sets a flag that cancels the next context menu. A press on a user row passes that user's
 * Id to the view model for the menu to use.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using dalbeNia.wpf.IxneZo.Common.Controls;
using dalbeNia.wpf.IxneZo.Devices;

namespace dalbeNia.wpf.IxneZo.Users
{
    public partial class UsersPage : UserControl
    {
        private readonly IViewModelLocator _viewModelLocator;
        /// <summary>
        /// Null until UsersPage_OnInitialized runs; the right-click handler skips passing the user
        /// Id while it is null.
        /// </summary>
        private UsersPageViewModel? _usersPageViewModel;
        private bool _suppressContextMenu;

        public UsersPage(IViewModelLocator viewModelLocator, ILocalizationService localizationService)
        {
            _viewModelLocator = viewModelLocator;

            localizationService.RefreshCulture();
            InitializeComponent();
        }

        private void DataGrid_OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // The mouse handler sets this flag when the press hit no row. Clearing it here cancels
            // only that one menu opening.
            if (_suppressContextMenu)
            {
                e.Handled = true;
                _suppressContextMenu = false;
            }
        }

        private void UIElement_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is not GenericDataGrid { GenericMaterialDesignDataGrid: var grid })
            {
                return;
            }

            var source = e.OriginalSource as DependencyObject;

            // source is e.g. Grid, Border, TextBlock, etc. travel up the parent chain until we reach a DataGridRow, then use its Item as the clicked item
            while (source != null && source is not DataGridRow)
            {
                source = VisualTreeHelper.GetParent(source);
            }

            // No row was found, so the press landed on empty grid space. The selection is cleared
            // and the menu opening is blocked.
            if (source is not DataGridRow { Item: var item })
            {
                grid.SelectedItems.Clear();
                grid.SelectedItem = null;
                _suppressContextMenu = true;
                return;
            }

            // An existing multi-selection is kept only if the clicked row is already selected and
            // is a LockGridItem. In every other case the selection shrinks to the clicked row
            // alone.
            if (!grid.SelectedItems.Contains(item) || item is not LockGridItem)
            {
                grid.SelectedItems.Clear();
                grid.SelectedItems.Add(item);
                grid.SelectedItem = item;
            }

            if (grid.SelectedItem is not UserGridItem user
                || _usersPageViewModel is not { } viewModel)
            {
                return;
            }

            viewModel.SetUserIdToUseInContextMenu(user.Id); // Set the user ID to use in the context menu, based on the selected item
        }

        private async void UsersPage_OnInitialized(object? sender, EventArgs e)
        {
            _usersPageViewModel = _viewModelLocator.Resolve<UsersPageViewModel>();

            DataContext = _usersPageViewModel;
            await _usersPageViewModel.Refresh();
        }
    }
}
