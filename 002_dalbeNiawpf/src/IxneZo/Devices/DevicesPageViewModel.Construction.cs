/*
 * Builds the devices page view model by storing the injected services and setting up the UI state
 * the page binds to: a context menu for locks and one for online devices, a Locks/Online devices
 * tab switch, a premises filter button and an overflow button bar. The locks menu items branch on
 * _pendingRequestMenuDevice. When it is set, a command acts on that one online device; otherwise
 * it acts on SelectedLockIds. Some MenuItem instances are shared between lists, so a change to one
 * shows in every list that holds it. The Locks tab is selected by default, and
 * IsOnlineDevicesViewActive is static, so all instances share it.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using JaldaTra.Domain.Blocklists;
using JaldaTra.Domain.Blocklists.Get;
using JaldaTra.Presentation;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Controls;
using dalbeNia.wpf.IxneZo.Common.Controls.OverflowButtonBar;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using dalbeNia.wpf.IxneZo.Devices.ClearLocksDialog;
using JaldaTra.Application.Locks;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Application.Premises;
using JaldaTra.Domain.Common;
using JaldaTra.Shared;
using CommonStrings = dalbeNia.wpf.IxneZo.Common.CommonStrings;
using static dalbeNia.wpf.IxneZo.Common.Constants;

namespace dalbeNia.wpf.IxneZo.Devices;

public partial class DevicesPageViewModel : PremisesFilterPage
{
    private readonly IMessageService _messageService;
    private readonly ILockCommandService _lockCommands;
    private readonly IPremiseQueries _premiseQueries;
    private readonly ILockRepository _lockQueries;
    private readonly IBlocklistsProvider _blocklistsProvider;
    private readonly INetworkModuleClient _onlineDeviceCommands;
    private readonly INetworkModuleService _onlineDeviceQueries;
    private readonly ILockDisplayService _onlineModuleQueries;
    private readonly IViewModelLocator _viewModelLocator;
    private readonly dalbeNia.wpf.Common.IWindowLocator _windowLocator;
    private readonly dalbeNia.wpf.Common.IDispatcherHelper _dispatcherHelper;
    private readonly IOnlineDeviceProvisioner _networkModuleIdResolver;
    private readonly List<MenuItem> _s50AndHybridContextMenuItems;
    /// <summary>
    /// Holds the same MenuItem objects as the first two entries of _s50AndHybridContextMenuItems,
    /// so it has both audit trail items but not clear.
    /// </summary>
    private readonly List<MenuItem> _relayLocksMenuItems;

    [ObservableProperty] private string _devicesPageHeader = CommonStrings.LockingDevices;
    [ObservableProperty] private System.Collections.Generic.List<LockingDeviceSelectionViewModel> _lockingDeviceViews;

    [ObservableProperty] private ObservableCollection<LockGridItem> _locks = [];
    [ObservableProperty] private ObservableCollection<OnlineDevice> _onlineDevices = [];
    [ObservableProperty] private int? _totalLockCount;
    [ObservableProperty] private int? _filteredLockCount;
    [ObservableProperty] private int? _totalOnlineDeviceCount;

    /// <summary>
    /// Both grids start on page 1 with 50 rows per page.
    /// </summary>
    [ObservableProperty] private int _onlineDevicesGridPage = 1;
    [ObservableProperty] private int _onlineDevicesGridPageSize = 50;

    [ObservableProperty] private int _locksGridPage = 1;
    [ObservableProperty] private int _locksGridPageSize = 50;

    [ObservableProperty] private ObservableCollection<OnlineDeviceGridItem> _onlineDevicesGridItems = [];

    /// <summary>
    /// IsOnlineDevicesVisible and IsLockGridVisible are both derived from this value's Type, so a
    /// change here must re-notify both of them.
    /// </summary>
    [NotifyPropertyChangedFor(nameof(IsOnlineDevicesVisible))]
    [NotifyPropertyChangedFor(nameof(IsLockGridVisible))]
    [ObservableProperty] private LockingDeviceSelectionViewModel _currentLockingDeviceView;
    [ObservableProperty] private System.Collections.Generic.List<LockTasks> _lockTasks = [];

    /// <summary>
    /// The notification for LocksContextMenu fires only when the collection is replaced, not when
    /// items are added to the existing one.
    /// </summary>
    [NotifyPropertyChangedFor(nameof(LocksContextMenu))]
    [ObservableProperty] private ObservableCollection<MenuItem> _locksContextMenuItems = [];

    [ObservableProperty] private ContextMenu _locksContextMenu;
    [ObservableProperty] private System.Collections.Generic.List<System.Guid> _selectedLockIds = [];
    [ObservableProperty] private MenuItem _requestAuditTrailsMenuItem;
    /// <summary>
    /// Static, so its value is shared by every DevicesPageViewModel instance through
    /// IsOnlineDevicesViewActive.
    /// </summary>
    private static bool _isOnlineDevicesViewActive;

    [NotifyPropertyChangedFor(nameof(OnlineDevicesContextMenu))]
    [ObservableProperty] private ObservableCollection<MenuItem> _onlineDevicesContextMenuItems = [];

    [ObservableProperty] private ContextMenu _onlineDevicesContextMenu;
    [ObservableProperty] private System.Collections.Generic.List<System.Guid> _selectedOnlineDeviceIds = [];
    [ObservableProperty] private MenuItem _propertiesMenuItem;
    [ObservableProperty] private MenuItem _requestConnectionTestMenuItem;
    [ObservableProperty] private MenuItem _requestDeviceSetupRefreshMenuItem;
    [ObservableProperty] private MenuItem _markForClearingMenuItem;
    [ObservableProperty] private MenuItem _requestMainMenuItem;
    [ObservableProperty] private MenuItem _requestAuditTrailsForOnlineDeviceMenuItem;
    [ObservableProperty] private MenuItem _requestRebootMenuItem;
    [ObservableProperty] private MenuItem _requestSoftwareUpdateMenuItem;
    [ObservableProperty] private MenuItem _requestDiagnosticsLogsMenuItem;

    [ObservableProperty] private string _locksTabButtonText = SharedStrings.Locks;
    [ObservableProperty] private string _onlineDevicesTabButtonText = CommonStrings.OnlineDevices;
    [ObservableProperty] private string _filterPremisesButtonText = DevicesStrings.PremiseFilterSubtitle;
    [ObservableProperty] private string _premisesFilterButtonText = CommonStrings.FilterPremises;

    [ObservableProperty] private bool _isPremisesFilterVisible;
    [ObservableProperty] private bool _hasUserManagePremisesRight;
    [ObservableProperty] private ObservableCollection<OverflowButtonBarItemViewModel> _overflowButtonBarItems;
    [ObservableProperty] private bool _overflowButtonBarIsEnabled;

    private List<LockWithDetails> _currentPageLocks = [];
    private List<OnlineDevice> _currentPageOnlineDevices = [];
    private PaginatedResponse<List<BlocklistDto>> _blockLists = new();
    private DispatcherTimer? _diagnosticsCountdownTimer;
    private TimeSpan _diagnosticsTimeLeft;
    /// <summary>
    /// Keyed by device Guid. Each tuple field is nullable apart from Selectable and the AuditTrails
    /// list.
    /// </summary>
    private Dictionary<System.Guid, (System.Guid? NetworkModuleId, DisplayDeviceState? State, int? BatteryLevel, bool Selectable, List<RelayLockDescriptor> AuditTrails)> _onlineDeviceDetails = [];

    /// <summary>
    /// When non-null, the audit trail and clear commands act on this single device instead of on
    /// SelectedLockIds.
    /// </summary>
    private OnlineDevice _pendingRequestMenuDevice;
    private System.Collections.Generic.List<ModuleSchedule> _cachedNetworkModuleTasks = null;

    public static bool IsOnlineDevicesViewActive { get => DevicesPageViewModel._isOnlineDevicesViewActive; set => DevicesPageViewModel._isOnlineDevicesViewActive = value; }

    public bool IsLockGridVisible => CurrentLockingDeviceView.Type == DeviceBrowserView.Locks;

    public bool IsOnlineDevicesVisible =>
        CurrentLockingDeviceView.Type == DeviceBrowserView.OnlineDevices;

    private ICommand _openOnlineModulePropertiesCommand;

    public ICommand OpenOnlineModulePropertiesCommand
    {
        get =>
            this._openOnlineModulePropertiesCommand;
        private set =>
            this._openOnlineModulePropertiesCommand = value;
    }

    // Search
    private string _networkGridSearchText = string.Empty;

    /// <summary>
    /// A plain property with no change notification, so setting it from code does not update
    /// bindings.
    /// </summary>
    public string NetworkGridSearchText
    {
        get => this._networkGridSearchText;
        set => this._networkGridSearchText = value;
    }

    /// <summary>
    /// The services are stored first because the menu commands built below capture this instance
    /// and call methods that use them.
    /// </summary>
    public DevicesPageViewModel(ILockCommandService lockCommands, IPremiseQueries premiseQueries,
        ILockRepository lockQueries,
        IBlocklistsProvider blocklistsProvider, INetworkModuleClient onlineDeviceCommands, INetworkModuleService onlineDeviceQueries, IMessenger messenger,
        IViewModelLocator viewModelLocator, dalbeNia.wpf.Common.IWindowLocator windowLocator, ILockDisplayService onlineModuleQueries, IMessageService messageService,
        IPermissionChecker authorizationProvider, ILocalizationService localizationService,
        dalbeNia.wpf.Common.IDispatcherHelper dispatcherHelper, IOnlineDeviceProvisioner networkModuleIdResolver)
        : base(messenger, localizationService, LockingDevicesTabId)
    {
        _lockCommands = lockCommands;
        _premiseQueries = premiseQueries;
        _lockQueries = lockQueries;
        _blocklistsProvider = blocklistsProvider;
        _onlineDeviceCommands = onlineDeviceCommands;
        _onlineDeviceQueries = onlineDeviceQueries;
        _viewModelLocator = viewModelLocator;
        _windowLocator = windowLocator;
        _messageService = messageService;
        _dispatcherHelper = dispatcherHelper;
        _networkModuleIdResolver = networkModuleIdResolver;

        // Both menus are created empty here; their items are held in separate collections.
        LocksContextMenu = new ContextMenu();

        OnlineDevicesContextMenu = new ContextMenu();

        // Kept as a property so that the same instance appears as the second entry of both locks
        // menu lists.
        RequestAuditTrailsMenuItem = new MenuItem
        {
            Header = DevicesStrings.RequestAuditTrails,
            Command = new AsyncRelayCommand(async () =>
            {
                // Example: if _pendingRequestMenuDevice has Id X, audit trails are sent for [X]
                // only; if it is null, delayed audit trails are requested for every id in
                // SelectedLockIds.
                if (_pendingRequestMenuDevice != null)
                    await RunSendNetworkModuleAuditTrails([_pendingRequestMenuDevice.Id]);
                else
                    await RunSendNetworkModuleDelayedAuditTrails(SelectedLockIds);
            })
        };

        _s50AndHybridContextMenuItems =
        [
            new MenuItem
            {
                // Runs the same branch as RequestAuditTrailsMenuItem, so both items lead to
                // identical calls and differ only in header.
                Header = DialogStrings.ReadAuditTrails,
                Command = new AsyncRelayCommand(async () =>
                {
                    if (_pendingRequestMenuDevice != null)
                        await RunSendNetworkModuleAuditTrails([_pendingRequestMenuDevice.Id]);
                    else
                        await RunSendNetworkModuleDelayedAuditTrails(SelectedLockIds);
                })
            },
            RequestAuditTrailsMenuItem,
            new MenuItem
            {
                Header = SharedStrings.Clear,
                Command = new AsyncRelayCommand(async () =>
                {
                    // Clearing follows the same choice: the single pending device is marked for
                    // clearing, otherwise ClearLocks runs on the selected lock ids.
                    if (_pendingRequestMenuDevice != null)
                        await MarkDeviceForClearing([_pendingRequestMenuDevice.Id]);
                    else
                        await ClearLocks(SelectedLockIds);
                })
            }
        ];

        // Indexes 0 and 1 are the read and request audit trail items. Reordering the list above
        // would change this subset.
        _relayLocksMenuItems = [_s50AndHybridContextMenuItems[0], _s50AndHybridContextMenuItems[1]];
        
        // The collection is filled before it is assigned, so the single change notification on
        // LocksContextMenuItems and LocksContextMenu arrives with all three items already present.
        var locksMenuItems = new ObservableCollection<MenuItem>();
        foreach (var item in _s50AndHybridContextMenuItems)
            locksMenuItems.Add(item);
        LocksContextMenuItems = locksMenuItems;

        // Runs after the shared menu items exist.
        InitializeOnlineDevicesContextMenu();

        // Forwards the mouse event arguments of a double-click to OnlineModuleDoubleClicked.
        OpenOnlineModulePropertiesCommand = new RelayCommand<MouseButtonEventArgs>((args) =>
        {
            OnlineModuleDoubleClicked(args);
        });

        LockingDeviceViews =
        [
            new LockingDeviceSelectionViewModel(LocksTabButtonText, DeviceBrowserView.Locks),
            new LockingDeviceSelectionViewModel(OnlineDevicesTabButtonText, DeviceBrowserView.OnlineDevices)
        ];
        CurrentLockingDeviceView = LockingDeviceViews[0];
        // Assigned after the tab views are set up; nothing earlier in the constructor reads it.
        _onlineModuleQueries = onlineModuleQueries;
        FilterPremisesButtonViewModel = new FilterPremisesButtonViewModel
        {
            PremisesSelectedCommand = new RelayCommand<List<Guid>>((premiseIds) =>
            {
                // A null selection is turned into an empty list, so PremiseSelected always gets a
                // list.
                PremiseSelected(premiseIds ?? []);
            }),

            // Set data for the premises filter dialog
            PremisesProvider = premiseQueries,
        };

        // The right is checked once at construction; a later change in permissions does not update
        // this flag or the button bar built from it.
        HasUserManagePremisesRight = authorizationProvider.HasRight("ManagePremises");

        OverflowButtonBarItems =
        [
            new OverflowButtonBarItemViewModel
            {
                // The Name strings identify items within the bar; the commands come from the other
                // parts of this partial class.
                Name = "ManageDevices", Content = DevicesStrings.ManageDevices, Command = ManageDevicesCommand
            },
            new OverflowButtonBarItemViewModel
            {
                Name = "ManageBlockListGroups",
                Content = UserRightStrings.ManageKeyBlockingGroups,
                Command = ManageBlockListGroupsCommand,
                IsVisible = HasUserManagePremisesRight
            },
            new OverflowButtonBarItemViewModel
            {
                Name = "PrepareDevices", Content = DevicesStrings.ProgramDevices, Command = ProgramDevicesCommand
            }
        ];
        // Placeholder texts for an empty grid and for a search that matches no devices.
        NoGridDataAvailableText = SharedStrings.NoDevicesGridDataText;
        ClearSearchCriteriaHeader = SharedStrings.NoDevicesMatchingSearchCriteria;
    }
}
