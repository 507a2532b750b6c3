/*
 * Shows blocked keys in a paged grid and lets the user unblock them. Refresh asks the key query
 * service for one page, stores the result in _blockedKeys, and PopulateGrid turns it into grid
 * items on the UI dispatcher. UpdateLocalization resets the strings and rebuilds the grid from the
 * stored list, so no new query is made. Unblocking goes through a grid context-menu action: a
 * confirmation dialog comes first, then key clearing starts, and a snackbar message is sent over
 * the messenger to report the outcome.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Diagnostics;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using JaldaTra.Application.Keys;
using JaldaTra.Domain.Common;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Controls;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Messages;
using JaldaTra.Application.Common;
using Application = System.Windows.Application;

namespace dalbeNia.wpf.IxneZo.Keys;

public partial class BlockedKeysPageViewModel : ManagerViewPageViewModelBase
{
    private readonly IKeyQueryService _keyQueries;
    private readonly IKeyClearingService _keyCommands;
    private readonly IViewModelLocator _viewModelLocator;
    private readonly IDispatcherHelper _dispatcherHelper;
    private readonly IMessenger _messenger;

    /// <summary>
    /// Holds the last page fetched. It stays null until the first Refresh finishes, and
    /// PopulateGrid does nothing while it is null.
    /// </summary>
    private List<BlockedKey>? _blockedKeys;

    [ObservableProperty]
    private ObservableCollection<BlockedKeysGridItem> _blockedKeysGridItems = new();

    [ObservableProperty]
    private ObservableCollection<GridContextMenuItem> _gridActions = new();

    [ObservableProperty]
    private string _blockedKeysHeader = KeysStrings.BlockedKeys;

    public BlockedKeysPageViewModel(IMessenger messenger,
                                    IKeyQueryService keyQueries,
                                    IViewModelLocator viewModelLocator,
                                    IKeyClearingService keyCommands,
                                    ILocalizationService localizationService,
                                    IDispatcherHelper dispatcherHelper)
        : base(messenger,
               localizationService,
               Common.Constants.BlockedKeysTabId)
    {
        _keyQueries = keyQueries;
        _viewModelLocator = viewModelLocator;
        _messenger = messenger;
        _dispatcherHelper = dispatcherHelper;
        // The only context-menu entry is bound to UnblockKeyDialogCommand. The RelayCommand
        // attribute on UnblockKeyDialog generates that command, which receives the row's Guid.
        GridActions = new ObservableCollection<GridContextMenuItem>
                      {
                          new()
                          {
                              Title = SharedStrings.Unblock,
                              AsyncAction = UnblockKeyDialogCommand
                          }
                      };
        _keyCommands = keyCommands;
        NoGridDataAvailableText = SharedStrings.NoBlockedKeysGridDataText;
    }

    public override void UpdateLocalization()
    {
        BlockedKeysHeader = KeysStrings.BlockedKeys;
        NoGridDataAvailableText = SharedStrings.NoBlockedKeysGridDataText;
        // Rebuilds the grid items from the stored list rather than querying again. Before any data
        // has loaded, this step does nothing.
        PopulateGrid();

        base.UpdateLocalization();
    }

    public override Task Refresh()
    {
        // Loads the page and page size currently held by the base class, sorted by Label in
        // ascending order.
        return Refresh(new PaginationQueryParameters
                       {
                           Order = OrderBy.Asc,
                           Page = GridPage,
                           PageSize = GridPageSize,
                           Sort = "Label"
                       });
    }

    [RelayCommand]
    private async Task UnblockKeyDialog(Guid keyId)
    {
        // First throws if no grid item has this id. That lookup sits outside the try block, so the
        // exception reaches the caller.
        var requestedBlockedKeysDto = BlockedKeysGridItems.First(o => o.Id == keyId);

        var confirmed = await GenericDialogHandler.ShowUnblockKeyDialog(_viewModelLocator,
                                                                        requestedBlockedKeysDto.User,
                                                                        requestedBlockedKeysDto.KeyId,
                                                                        requestedBlockedKeysDto.KeyType);
        // If the user cancels, nothing is cleared and no snackbar is sent.
        if (!confirmed)
        {
            return;
        }

        try
        {
            await UnblockKey(keyId);

            // The success snackbar is sent once StartKeyClearing's task completes. It says
            // clearing has begun, not that it is done, and it closes after the default duration.
            _messenger.Send(new ShowSnackbarMessage(string.Format(KeysStrings.UnblockInitiatedSnackbar,
                                                                  requestedBlockedKeysDto.KeyId),
                                                    false,
                                                    TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration)));
        }
        catch (Exception)
        {
            // Any exception ends up here. K5Key gets its own message, and every other key type
            // gets the key-fob message, e.g. KeyType.K5Key leads to UnableToUnblockK5KeySnackbar.
            var snackbarMessage = requestedBlockedKeysDto.KeyType == KeyType.K5Key
                                      ? KeysStrings.UnableToUnblockK5KeySnackbar
                                      : KeysStrings.UnableToUnblockKeyFobSnackbar;

            // The error snackbar passes true and a null duration, unlike the success message.
            _messenger.Send(new ShowSnackbarMessage(string.Format(snackbarMessage, requestedBlockedKeysDto.KeyId), true, null));
        }
    }

    private Task UnblockKey(Guid keyId)
    {
        return _keyCommands.StartKeyClearing(keyId);
    }

    [RelayCommand]
    private Task OnGridSearch(string searchText)
    {
        // Stores the search text in the base class, then reloads the current page.
        GridSearchText = searchText;
        return Refresh();
    }

    private void PopulateGrid()
    {
        if (_blockedKeys == null)
        {
            return;
        }

        // The grid collections are bound to the view, so they are changed through the dispatcher.
        // InvokeIfRequired is given Application.Current.Dispatcher for this.
        _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher,
                                           () =>
                                           {
                                               BlockedKeysGridItems.Clear();
                                               // The property is replaced with a new collection
                                               // rather than filled item by item. Each BlockedKey
                                               // maps to one row of id, holder name, formatted
                                               // timestamp, name and type.
                                               BlockedKeysGridItems = _blockedKeys.Select(x => new BlockedKeysGridItem(x.Id,
                                                                                                  x.HolderName,
                                                                                                  x.FormattedTimestamp,
                                                                                                  x.Name,
                                                                                                  x.Type)).ToObservableCollection();
                                           });
    }

    private async Task Refresh(PaginationQueryParameters queryParameters)
    {
        // ConfigureAwait(true) resumes on the captured context before the grid is rebuilt.
        _blockedKeys = await _keyQueries.GetKeysPage(queryParameters).ConfigureAwait(true);
        PopulateGrid();
        // TotalCount is the number of items in the returned page.
        TotalCount = _blockedKeys.Count;
    }
}
