/*
 * View model for a users page that shows users in a grid, with a per-row context menu, an overflow
 * button bar and a premises filter. The constructor wires everything up: it builds the context
 * menu items, the filter button and the bar buttons, and registers the Users collection for
 * cross-thread access under RefreshLock. UpdateLocalization later finds those same items again, by
 * position or by Name, to swap in new text. It also rebuilds the grid rows from the cached page
 * data. Snackbar output goes through the messenger, and closing a snackbar resets one of two flags
 * depending on who asks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.Keys;
using JaldaTra.Application.Premises;
using JaldaTra.Domain.Users;
using JaldaTra.Shared;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Controls;
using dalbeNia.wpf.IxneZo.Common.Controls.OverflowButtonBar;
using dalbeNia.wpf.IxneZo.Messages;
using dalbeNia.wpf.IxneZo.Users.Mappers;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class UsersPageViewModel : PremisesFilterPage
{
    private readonly IUserRepository _userQueries;
    private readonly IKeyQueryService _keyQueries;
    private readonly IKeyClearingService _keyCommands;
    private readonly IPremiseQueries _premiseQueries;
    private readonly IUsersProvider _usersProvider;
    private readonly IViewModelLocator _viewModelLocator;
    private readonly IWindowLocator _windowLocator;
    private readonly IAccountLookup _userHelper;
    private readonly IRoleTagLoader _sharedRolesQueries;
    private readonly IRoleRepository _roleQueries;
    private readonly IDispatcherHelper _dispatcherHelper;
    /// <summary>
    /// Text and active flags for the page's snackbars; the queue itself comes from the constructor.
    /// </summary>
    [ObservableProperty] private string _snackbarMessage = string.Empty;
    [ObservableProperty] private bool _usersSnackbarActive;
    [ObservableProperty] private bool _usersEndlessSnackbarActive;
    [ObservableProperty] private ISnackbarMessageQueue _usersSnackbarMessageQueue;

    /// <summary>
    /// Starts with a single Loading placeholder entry. Replacing the collection re-evaluates
    /// whether BlockKeyDialogCommand can execute and raises a change for ContextMenuItems.
    /// </summary>
    [NotifyCanExecuteChangedFor(nameof(BlockKeyDialogCommand))]
    [NotifyPropertyChangedFor(nameof(ContextMenuItems))]
    [ObservableProperty]
    private ObservableCollection<MenuItem> _contextMenuBlockKeySubItems = [new()
        { Header = UsersStrings.Loading }];

    /// <summary>
    /// Each replacement of this collection also raises a change notification for ContextMenu.
    /// </summary>
    [NotifyPropertyChangedFor(nameof(ContextMenu))]
    [ObservableProperty]
    private ObservableCollection<MenuItem> _contextMenuItems = [];

    [ObservableProperty] private ContextMenu _contextMenu = new();
    /// <summary>
    /// Changing the selected row re-evaluates whether the Edit, Remove and Reset MFA commands can
    /// execute.
    /// </summary>
    [NotifyCanExecuteChangedFor(nameof(ResetMfaMethodCommand))]
    [NotifyCanExecuteChangedFor(nameof(EditUserCommand))]
    [NotifyCanExecuteChangedFor(nameof(RemoveUserCommand))]
    [ObservableProperty]
    private Guid _selectedUserId;

    [ObservableProperty] private bool _wasBlocklistMenuItemsPopulated;

    /// <summary>
    /// The constructor gives this item its submenu source and a MouseEnter handler, so it is the
    /// one context menu entry with child items.
    /// </summary>
    [ObservableProperty] private MenuItem _blockKeyMenuItem = new()
    {
        Header = UsersStrings.BlockKey
    };

    [ObservableProperty] private IEnumerable<Key> _keysForCurrentUser = [];
    [ObservableProperty] private bool _overflowButtonBarIsEnabled;
    /// <summary>
    /// Exposed read-only through Users. The instance is never replaced, so the synchronization
    /// registered in the constructor stays attached to it.
    /// </summary>
    private readonly ObservableCollection<UserGridItem> _users = [];
    [ObservableProperty] private ObservableCollection<OverflowButtonBarItemViewModel> _overflowButtonBarItems = [];
    /// <summary>
    /// Stays null until page data is assigned; UpdateLocalization checks for null before mapping
    /// it.
    /// </summary>
    private List<UserData> _currentPageUserDataList = null!;
    [ObservableProperty] private string _usersHeaderText = SharedStrings.Users;
    [ObservableProperty] private string _premisesFilterButtonText = CommonStrings.FilterPremises;
    [ObservableProperty] private string _premisesFilterSubTitle = UsersStrings.PremiseFilterSubtitle;

    public UsersPageViewModel(
        IUsersProvider usersProvider,
        IPremiseQueries premiseQueries,
        IUserRepository userQueries,
        IKeyQueryService keyQueries,
        IKeyClearingService keyCommands,
        IMessenger messenger,
        IWindowLocator windowLocator,
        IAccountLookup userHelper,
        ISnackbarMessageQueue snackbarMessageQueue,
        IViewModelLocator viewModelLocator,
        ILocalizationService localizationService,
        IRoleTagLoader sharedRolesQueries,
        IRoleRepository roleQueries,
        IDispatcherHelper dispatcherHelper)
        : base(messenger, localizationService, Constants.UsersTabId)
    {
        _usersProvider = usersProvider;
        _windowLocator = windowLocator;
        _viewModelLocator = viewModelLocator;
        _userHelper = userHelper;
        _keyQueries = keyQueries;
        _keyCommands = keyCommands;
        _userQueries = userQueries;
        _premiseQueries = premiseQueries;
        _sharedRolesQueries = sharedRolesQueries;
        _roleQueries = roleQueries;
        _dispatcherHelper = dispatcherHelper;
        _usersSnackbarMessageQueue = snackbarMessageQueue;

        BlockKeyMenuItem.ItemsSource = ContextMenuBlockKeySubItems;
        // Subscribed here and removed in Dispose, so the menu item does not keep this view model
        // alive.
        BlockKeyMenuItem.MouseEnter += OnBlockKeyMenuItemMouseEnter;

        // UpdateLocalization relabels these four entries by index 0 to 3, so reordering them here
        // needs the same change there.
        ContextMenuItems =
        [
            new() { Header = CommonStrings.Edit, Command = EditUserCommand },
            BlockKeyMenuItem,
            new() { Header = UsersStrings.ResetMfaMethod, Command = ResetMfaMethodCommand },
            new() { Header = CommonStrings.Remove, Command = RemoveUserCommand }
        ];

        FilterPremisesButtonViewModel = new FilterPremisesButtonViewModel
        {
            PremisesSelectedCommand = new RelayCommand<List<Guid>>(async premiseIds => await PremiseSelected(premiseIds ?? [])),
            PremisesProvider = premiseQueries
        };

        // UpdateLocalization uses the Name values to find these items again. The audit trail
        // button starts hidden.
        OverflowButtonBarItems =
        [
            new OverflowButtonBarItemViewModel { Name = "AddUser", Content = UsersStrings.AddUser, Command = AddUserCommand },
            new OverflowButtonBarItemViewModel { Name = "ClearKey", Content = UsersStrings.ClearKey, Command = ClearKeyCommand },
            new OverflowButtonBarItemViewModel
            {
                Name = "ReadKeyAuditTrails",
                Content = UsersStrings.ReadKeyAuditTrails,
                Command = ReadKeyFobAuditTrailsCommand,
                IsVisible = false
            }
        ];

        NoGridDataAvailableText = SharedStrings.NoUsersGridDataText;
        ClearSearchCriteriaHeader = SharedStrings.NoUsersMatchingSearchCriteria;
        // Lets WPF bindings read Users while it is changed on other threads, provided those
        // changes hold RefreshLock.
        BindingOperations.EnableCollectionSynchronization(Users, RefreshLock);
    }

    public ObservableCollection<UserGridItem> Users
    {
        get => _users;
    }

    public override void UpdateLocalization()
    {
        // If no item has the Name, the null-conditional assignment is skipped and nothing is
        // thrown.
        OverflowButtonBarItems.FirstOrDefault(x => x.Name is "AddUser")?.Content = UsersStrings.AddUser;
        OverflowButtonBarItems.FirstOrDefault(x => x.Name is "ClearKey")?.Content = UsersStrings.ClearKey;
        OverflowButtonBarItems.FirstOrDefault(x => x.Name is "ReadKeyAuditTrails")?.Content =
            UsersStrings.ReadKeyAuditTrails;
        UsersHeaderText = SharedStrings.Users;
        NoGridDataAvailableText = SharedStrings.NoUsersGridDataText;
        ClearSearchCriteriaHeader = SharedStrings.NoUsersMatchingSearchCriteria;
        PremisesFilterButtonText = CommonStrings.FilterPremises;
        // Relies on the order set in the constructor: Edit, Block key, Reset MFA, Remove.
        ContextMenuItems[0].Header = CommonStrings.Edit;
        ContextMenuItems[1].Header = UsersStrings.BlockKey;
        ContextMenuItems[2].Header = UsersStrings.ResetMfaMethod;
        ContextMenuItems[3].Header = CommonStrings.Remove;

        // The task is not awaited, so this method returns before the grid is rebuilt. The rebuild
        // runs through the UI dispatcher, mapping the cached page data into fresh grid items.
        Task.Factory.StartNew(() =>
        {
            _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher, () =>
            {
                // The grid is cleared before the null check, so when no page data is cached it
                // ends up empty.
                Users.Clear();
                if (_currentPageUserDataList == null)
                {
                    return;
                }

                var userGridItems = _currentPageUserDataList.ToUserGridItems();
                foreach (var userGridItem in userGridItems)
                {
                    Users.Add(userGridItem);
                }
            });
        });
        PremisesFilterSubTitle = UsersStrings.PremiseFilterSubtitle;
        base.UpdateLocalization();
    }

    public void SetUserIdToUseInContextMenu(Guid selectedUserId)
    {
        // Going through the generated property raises the can-execute refresh for the menu
        // commands tied to the selected user.
        SelectedUserId = selectedUserId;
    }

    protected override void Dispose(bool disposing)
    {
        // On a finalizer-style call with false, it returns without unhooking the handler or
        // calling the base.
        if (!disposing)
        {
            return;
        }

        BlockKeyMenuItem.MouseEnter -= OnBlockKeyMenuItemMouseEnter;
        base.Dispose(disposing);
    }

    [RelayCommand]
    private void CloseEndlessSnackbar(object? owner = null)
    {
        // The match is on the runtime type's simple name. An owner named ShellView closes the
        // endless snackbar; null or any other owner closes the regular one.
        if (owner is not null && owner.GetType().Name == "ShellView")
        {
            UsersEndlessSnackbarActive = false;
        }
        else
        {
            UsersSnackbarActive = false;
        }
    }

    private void ShowSnackbar(string message, TimeSpan? duration = null)
    {
        // With no duration the message carries true and no duration. Otherwise it carries false
        // and the given value, so ShowSnackbar("x", TimeSpan.FromSeconds(3)) sends ("x", false, 3
        // s).
        Messenger.Send(duration is null
            ? new ShowSnackbarMessage(message, true, null)
            : new ShowSnackbarMessage(message, false, duration.Value));
    }
}
