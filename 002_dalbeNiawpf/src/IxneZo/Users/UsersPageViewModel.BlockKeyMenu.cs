/*
 * Builds the users page's submenu for blocking a user's keys, and also handles grid search and the
 * key-fob audit-trail dialog. PopulateBlockKeyContextMenu asks PopulateSubItems for the selected
 * user's key fobs and K5 keys, then publishes the result as ContextMenuBlockKeySubItems.
 * PopulateSubItems also keeps the fetched keys in KeysForCurrentUser. Each enabled item runs
 * BlockKeyDialogCommand with its key's Id, while keys that are already blocked or awaiting
 * blocking show up disabled. Search stores the text and refreshes the grid while IsBusy is set.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using JaldaTra.Application.Keys;
using JaldaTra.Application.Premises;
using JaldaTra.Application.Users;
using JaldaTra.Shared.Keys;
using JaldaTra.Shared.Premises;
using JaldaTra.Shared.Users;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class UsersPageViewModel : PremisesFilterPage
{
    /// <summary>
    /// Source-generated regexes built at compile time from the pattern constants, and each method
    /// returns a cached instance.
    /// </summary>
    [GeneratedRegex(UsersViewModelConstants.AddedUserRegexPattern)]
    private static partial Regex AddedUserRegex();

    [GeneratedRegex(UsersViewModelConstants.UpdatedUserRegexPattern)]
    private static partial Regex UpdatedUserRegex();

    [GeneratedRegex(UsersViewModelConstants.DeletedUserRegexPattern)]
    private static partial Regex DeletedUserRegex();

    /// <summary>
    /// Being async void, callers cannot await it or see its errors. If the key query throws, the
    /// exception is swallowed and the submenu keeps its previous items.
    /// </summary>
    private async void PopulateBlockKeyContextMenu()
    {
        if (WasBlocklistMenuItemsPopulated)
        {
            return;
        }

        List<MenuItem> menuItems;
        try
        {
            menuItems = await PopulateSubItems(SelectedUserId);
        }
        catch (Exception)
        {
            return;
        }
        // A disabled placeholder stops the submenu from showing up empty when the user has no
        // active key fob or K5 key.
        if (menuItems.Count == 0)
        {
            menuItems.Add(new MenuItem
            {
                Header = UsersStrings.NoKeysFound,
                IsEnabled = false
            });
        }

        ContextMenuBlockKeySubItems = menuItems.ToObservableCollection();
    }

    private async Task Search(string searchText)
    {
        // Set before Refresh so that the refresh reads the new search text.
        GridSearchText = searchText;
        IsBusy = true;
        await Refresh();
        IsBusy = false;
    }

    private async Task<List<MenuItem>> PopulateSubItems(Guid userId)
    {
        var menuItems = new List<MenuItem>();

        // Kept on the view model rather than in a local, so other members can read the last
        // fetched keys. Inactive keys stay in this list and are only filtered out of the menu.
        KeysForCurrentUser = await _keyQueries.GetKeysByType(userId, new[] { KeyType.KeyFob, KeyType.K5Key });

        foreach (var key in KeysForCurrentUser)
        {
            if (!key.IsActive)
            {
                continue;
            }

            var menuItem = new MenuItem
            {
                Header = key.Type == KeyType.KeyFob
                    ? string.Format(UsersStrings.KeyFobContextMenuItem, key.Label)
                    : string.Format(UsersStrings.K5KeyContextMenuItem, key.Label),
                DataContext = this,
                Command = BlockKeyDialogCommand,
                CommandParameter = key.Id
            };

            // A key that is blocked or has a pending block request gets a status header and is
            // disabled, so the block dialog cannot be opened for it again.
            var isBlockedOrRequested = key.BlockingState is BlockingState.BlockingRequested or BlockingState.Blocked;
            if (isBlockedOrRequested)
            {
                switch (key.Type)
                {
                    case KeyType.KeyFob:
                        menuItem.Header = string.Format(
                            key.BlockingState == BlockingState.Blocked
                                ? UsersStrings.KeyFobContextMenuItemBlocked
                                : UsersStrings.KeyFobContextMenuItemBlockingRequested,
                            key.Label);
                        break;
                    case KeyType.K5Key:
                        menuItem.Header = string.Format(
                            key.BlockingState == BlockingState.Blocked
                                ? UsersStrings.K5KeyContextMenuItemBlocked
                                : UsersStrings.K5KeyContextMenuItemBlockingRequested,
                            key.Label);
                        break;
                }

                menuItem.IsEnabled = false;
            }

            menuItems.Add(menuItem);
        }

        // Ordering goes by the whole formatted header, so the text around the label affects the
        // order, not the label alone.
        return menuItems.OrderBy(m => m.Header).ToList();
    }

    /// <summary>
    /// The toolkit generates ReadKeyFobAuditTrailsCommand from this method for binding.
    /// </summary>
    [RelayCommand]
    private async Task ReadKeyFobAuditTrails()
    {
        await GenericDialogHandler.ShowReadKeyFobAuditTrailsDialog(_viewModelLocator);
    }
}
