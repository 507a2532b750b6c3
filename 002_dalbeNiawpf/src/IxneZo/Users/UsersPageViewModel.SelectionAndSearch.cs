/*
 * Handles the users page's context menu, user selection, grid search and premises filtering.
 * Change hooks push new collections into ContextMenu and BlockKeyMenuItem. Selecting a user resets
 * the block-key submenu to a loading placeholder. Commands forward to BlockKey and Search, and the
 * list helpers rebuild Users from _currentPageUserDataList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.AuditTrails;

using dalbeNia.wpf.IxneZo.Users.Mappers;
using dalbeNia.wpf.IxneZo.Devices;
using System.Reflection.Metadata;
using JaldaTra.Application.Services;

namespace dalbeNia.wpf.IxneZo.Users
{
    public partial class UsersPageViewModel : PremisesFilterPage
    {

        partial void OnContextMenuItemsChanged(ObservableCollection<MenuItem> oldValue, ObservableCollection<MenuItem> newValue)
        {
            ContextMenu.ItemsSource = newValue;
        }

        partial void OnContextMenuBlockKeySubItemsChanged(ObservableCollection<MenuItem> value)
        {
            BlockKeyMenuItem.ItemsSource = value;
        }

        partial void OnSelectedUserIdChanged(Guid value)
        {
            // Marks the block-key submenu as not yet filled for the newly selected user; the
            // single loading item below shows until it is.
            WasBlocklistMenuItemsPopulated = false;

            ContextMenuBlockKeySubItems = new ObservableCollection<MenuItem>()
            {
                new MenuItem(){ Header = UsersStrings.Loading}
            };
        }

        partial void OnBlockKeyMenuItemChanged(MenuItem value)
        {
            // First throws if no item is tagged "last_separator"; the new item goes just before
            // that separator.
            var lastSnackbarItem = ContextMenuItems.First(item => item.Tag?.ToString() == "last_separator");
            ContextMenuItems.Insert(ContextMenuItems.IndexOf(lastSnackbarItem), value);
        }

        [RelayCommand]
        private Task BlockKeyDialog(Guid keyFobTagId)
        {
            return BlockKey(keyFobTagId);
        }

        [RelayCommand]
        private Task OnGridSearch(string? str)
        {
            // A null search text is searched as an empty string.
            return Search(str ?? string.Empty);
        }

        private void ClearUsersList()
        {
            Users.Clear();
        }

        private void UpdateUserListUi()
        {
            // Only appends, so ClearUsersList must run first or rows are duplicated.
            foreach (var sydetoUser in _currentPageUserDataList.ToUserGridItems())
            {
                Users.Add(sydetoUser);
            }
        }

        private async void SelectionPremisesFilterDialog(List<Guid> premiseIds)
        {
            if (premiseIds != null)
            {
                await PremiseSelected(premiseIds);
            }
            else
            {
                // A null list becomes an empty one, so PremiseSelected always receives a list.
                premiseIds = new List<Guid>();
                await PremiseSelected(premiseIds);
            }
        }
    }
}
