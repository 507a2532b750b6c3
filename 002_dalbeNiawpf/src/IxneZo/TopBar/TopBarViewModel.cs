using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using dalbeNia.wpf.IxneZo.Devices;
using dalbeNia.wpf.IxneZo.Messages;
using dalbeNia.wpf.IxneZo.TopBar.CustomerSystemSelector;
using JaldaTra.Application.Common;
using JaldaTra.Application.Keys;
using JaldaTra.Application.Locks;
using JaldaTra.Application.Programming;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;

namespace dalbeNia.wpf.IxneZo.TopBar;

/// <summary>
/// Represents the view model for the top bar functionality in the IxneZo application.
/// </summary>
public partial class TopBarViewModel : LocalizableObservableValidator
{
    /// <summary>
    /// Represents the dispatcher helper used for dispatching operations.
    /// </summary>
    private readonly IDispatcherHelper _dispatcherHelper;
    /// <summary>
    /// Represents a locator that provides access to view models.
    /// </summary>
    private readonly IViewModelLocator _viewModelLocator;
    /// <summary>
    /// Represents a manager for handling the programming of a programming key.
    /// </summary>
    private readonly IProgrammingKeyProgrammingManager _programmingKeyProgrammingManager;
    /// <summary>
    /// Represents a manager for managing the programming of locks.
    /// </summary>
    private readonly ILockProgrammingManager _lockProgrammingManager;
    /// <summary>
    /// Represents a manager for programming keys.
    /// </summary>
    private readonly IKeyProgrammingManager? _keyProgrammingManager;

    /// <summary>
    /// Notifies about connected devices.
    /// </summary>
    private readonly IClientEvents _eventNotifier;
    /// <summary>
    /// Allows for the monitoring of network connectivity status.
    /// </summary>
    private readonly IConnectionMonitor _networkMonitorService;
    /// <summary>
    /// Represents the device on connected update provider instance.
    /// </summary>
    private readonly IDeviceOnConnectedUpdate _deviceOnConnectedUpdate;
    /// <summary>
    /// Represents a service for localizing application strings and resources.
    /// </summary>
    private readonly ILocalizationService _localizationService;
    /// <summary>
    /// Represents a service for storing and managing the "Remember Me" feature.
    /// </summary>
    private readonly IRememberMeStore _rememberMeService;

    /// <summary>
    /// Represents the currently selected language.
    /// </summary>
    [ObservableProperty]
    private Language _selectedLanguage;

    /// <summary>
    /// Represents a value indicating whether the quick actions are visible.
    /// </summary>
    [ObservableProperty]
    private bool _isQuickActionsVisible;

    /// <summary>
    /// Represents a value indicating whether the server is online.
    /// </summary>
    [ObservableProperty]
    private bool _isServerOnline = true;

    /// <summary>
    /// Represents a value indicating whether a signal is online.
    /// </summary>
    [ObservableProperty]
    private bool _isSignalOnline;

    /// <summary>
    /// Represents the visibility state of the top bar.
    /// </summary>
    [ObservableProperty]
    private bool _isTopBarVisible = true;

    /// <summary>
    /// Gets or sets the view model for the user popup management.
    /// </summary>
    [ObservableProperty]
    private UserPopupViewModel _userPopupViewModel;

    /// <summary>
    /// Represents the state of a programming key.
    /// </summary>
    [ObservableProperty]
    private DeviceState _programmingKeyState;

    /// <summary>
    /// Represents the state of the lock.
    /// </summary>
    [ObservableProperty]
    private DeviceState _lockState;

    /// <summary>
    /// Represents the state of the key fob.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(KeyTooltip))]
    private DeviceState _keyFobState;

    /// <summary>
    /// Represents the K5 key state.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(KeyTooltip))]
    private DeviceState _k5KeyState;

    /// <summary>
    /// Represents the connected access point parameters.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ValidLockTooltip))]
    private LockConnectionParameters? _connectedLock;

    /// <summary>
    /// Represents the connected key parameters.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(KeyTooltip))]
    private KeyConnectionParameters? _connectedKey;

    /// <summary>
    /// Represents the customer system selector view model.
    /// </summary>
    [ObservableProperty]
    private CustomerSystemSelectorViewModel _customerSystemSelectorViewModel;

    /// <summary>
    /// Represents the collection view for available languages.
    /// </summary>
    [ObservableProperty]
    private ICollectionView _availableLanguagesCollectionView;

    /// <summary>
    /// Represents a value indicating whether the refresh operation is allowed.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(RefreshCommand))]
    private bool _canRefresh = true;

    /// <summary>
    /// Represents the text for the Quick Actions button.
    /// </summary>
    [ObservableProperty]
    private string _quickActionsButton = TopBarStrings.QuickActionsButton;

    /// <summary>
    /// Represents the header for the customer system.
    /// </summary>
    [ObservableProperty]
    private string _customerSystemHeader = TopBarStrings.CustomerSystemHeader;

    /// <summary>
    /// Represents the tooltip displayed when the server is connected.
    /// </summary>
    [ObservableProperty]
    private string _serverConnectedTooltip = TopBarStrings.ServerConnectedTooltip;

    /// <summary>
    /// Represents the tooltip message when the server is not connected.
    /// </summary>
    [ObservableProperty]
    private string _serverNotConnectedTooltip = TopBarStrings.ServerNotConnectedTooltip;

    /// <summary>
    /// Represents the tooltip message displayed when a valid programming key is connected.
    /// </summary>
    [ObservableProperty]
    private string _validProgrammingKeyConnectedTooltip = TopBarStrings.ValidProgrammingKeyConnectedTooltip;

    /// <summary>
    /// Represents the tooltip message displayed on the top bar when an invalid programming key is connected.
    /// </summary>
    [ObservableProperty]
    private string _invalidProgrammingKeyConnectedTooltip = TopBarStrings.InvalidProgrammingKeyConnectedTooltip;

    /// <summary>
    /// Represents the tooltip message displayed on the top bar when an empty programming key is connected.
    /// </summary>
    [ObservableProperty]
    private string _emptyProgrammingKeyConnectedTooltip = TopBarStrings.EmptyProgrammingKeyConnectedTooltip;

    /// <summary>
    /// Represents the tooltip message displayed when an empty access point is connected.
    /// </summary>
    [ObservableProperty]
    private string _emptyAccessPointTooltip = TopBarStrings.EmptyAccessPointTooltip;

    /// <summary>
    /// Represents the tooltip message displayed when an invalid access point is connected.
    /// </summary>
    [ObservableProperty]
    private string _invalidAccessPointTooltip = TopBarStrings.InvalidAccessPointTooltip;

    /// <summary>
    /// Represents the hide top bar text.
    /// </summary>
    [ObservableProperty]
    private string _hideTopBarText = TopBarStrings.HideTopBar;

    /// <summary>
    /// Represents the text used for the refresh tooltip.
    /// </summary>
    [ObservableProperty]
    private string _refreshTooltipText = TopBarStrings.RefreshTooltip;

    /// <summary>
    /// Represents the text for the support button.
    /// </summary>
    [ObservableProperty]
    private string _supportButtonText = TopBarStrings.SupportButton;

    /// <summary>
    /// Represents the text displayed for the user guide item.
    /// </summary>
    [ObservableProperty]
    private string _userGuideItemText = TopBarStrings.UserGuideItem;

    /// <summary>
    /// Represents the text for the version info item.
    /// </summary>
    [ObservableProperty]
    private string _versionInfoItemText = TopBarStrings.VersionInfoItem;

    /// <summary>
    /// Represents the text displayed for the profile button tooltip.
    /// </summary>
    [ObservableProperty]
    private string _profileButtonTooltipText = TopBarStrings.ProfileButtonTooltip;

    /// <summary>
    /// Represents the text displayed in the popup for deleting an sydeTo ID.
    /// </summary>
    [ObservableProperty]
    private string _popupDeleteSydetoIdText = TopBarStrings.PopupDeleteSydetoId;

    /// <summary>
    /// Represents the text for the language option in the top bar.
    /// </summary>
    [ObservableProperty]
    private string _languageText = TopBarStrings.Language;

    /// <summary>
    /// Gets or sets the text displayed for the log out option.
    /// </summary>
    [ObservableProperty]
    private string _logOutText = SharedStrings.LogOut;

    /// <summary>
    /// Initializes a new instance of the TopBarViewModel class.
    /// </summary>
    /// <param name="messenger">The messenger used for communication between components.</param>
    /// <param name="viewModelLocator">The view model locator.</param>
    /// <param name="userPopupViewModel">The user popup view model.</param>
    /// <param name="customerSystemSelectorViewModel">The customer system selector view model.</param>
    /// <param name="programmingKeyProgrammingManager">The programming key manager.</param>
    /// <param name="lockProgrammingManager">The lock manager.</param>
    /// <param name="keyProgrammingManager">The key manager.</param>
    /// <param name="eventNotifier">Event notifier.</param>
    /// <param name="dispatcherHelper">Dispatcher helper.</param>
    /// <param name="networkMonitorService">Monitors network connectivity status.</param>
    /// <param name="deviceOnConnectedUpdate">Device on connected update provider instance.</param>
    /// <param name="languageService">The language service.</param>
    /// <param name="localizationService">The localization service.</param>
    /// <param name="rememberMeService">The remember me service.</param>
    public TopBarViewModel(
        IMessenger messenger,
        IViewModelLocator viewModelLocator,
        UserPopupViewModel userPopupViewModel,
        CustomerSystemSelectorViewModel customerSystemSelectorViewModel,
        IProgrammingKeyProgrammingManager programmingKeyProgrammingManager,
        ILockProgrammingManager lockProgrammingManager,
        IKeyProgrammingManager keyProgrammingManager,
        IClientEvents eventNotifier,
        IDispatcherHelper dispatcherHelper,
        IConnectionMonitor networkMonitorService,
        IDeviceOnConnectedUpdate deviceOnConnectedUpdate,
        ILanguageCatalog languageService,
        ILocalizationService localizationService,
        IRememberMeStore rememberMeService)
        : base(messenger, localizationService)
    {
        UserPopupViewModel = userPopupViewModel;
        CustomerSystemSelectorViewModel = customerSystemSelectorViewModel;

        var languages = languageService.GetLanguages();
        AvailableLanguagesCollectionView = CollectionViewSource.GetDefaultView(languages);

        // Sets the initial language only after the collection view exists, because the change hook
        // filters that view. If the current localization language is not in the list, the first
        // available language is used. An empty list makes First() throw here.
        SelectedLanguage = languages.FirstOrDefault(l => l.LanguageCode.Equals(localizationService.GetSelectedLanguage().LanguageCode)) ?? languageService.GetLanguages().First();

        _rememberMeService = rememberMeService;
        _localizationService = localizationService;
        _viewModelLocator = viewModelLocator;
        _programmingKeyProgrammingManager = programmingKeyProgrammingManager;
        _lockProgrammingManager = lockProgrammingManager;
        _keyProgrammingManager = keyProgrammingManager;
        _eventNotifier = eventNotifier;

        _dispatcherHelper = dispatcherHelper;

        _networkMonitorService = networkMonitorService;
        _deviceOnConnectedUpdate = deviceOnConnectedUpdate;
        // The handler is attached before monitoring starts, so no status change raised after
        // startup is missed. The current status is then read once, because the field's default of
        // true may not match it.
        _networkMonitorService.ConnectionChanged += OnNetworkStatusChanged;
        _networkMonitorService.Reconnect(5);
        IsServerOnline = _networkMonitorService.IsConnected;

        // Connection reports from this notifier go through UpdateTopBarDeviceIcon. That handler
        // accepts fewer states than the direct manager handlers below.
        _eventNotifier.DeviceInfoReceived += UpdateTopBarDeviceIcon;

        SubscribeToDeviceConnectionEvents();

        // These messages may arrive off the UI thread, so every handler below marshals its
        // CanRefresh change to the dispatcher.
        Messenger.Register<RefreshCompleteMessage>(this, (_, _) => OnRefreshCompleteMessage());
        Messenger.Register<DisableToolbarControls>(this, (_, _) => UpdateCanRefreshStatus(false));
        Messenger.Register<EnableToolbarControls>(this, (_, _) => UpdateCanRefreshStatus(true));
        // The busy flag is inverted: while busy, refresh is disabled. The most recent of these
        // messages decides the final CanRefresh value.
        Messenger.Register<IsBusyMessage>(this, (_, m) => UpdateCanRefreshStatus(!m.Value));
    }

    /// <summary>
    /// Occurs when the top bar is hidden.
    /// </summary>
    public event EventHandler? TopBarHid;

    /// <summary>
    /// Updates the localization of the top bar elements.
    /// </summary>
    public override void UpdateLocalization()
    {
        QuickActionsButton = TopBarStrings.QuickActionsButton;

        ServerConnectedTooltip = TopBarStrings.ServerConnectedTooltip;
        ServerNotConnectedTooltip = TopBarStrings.ServerNotConnectedTooltip;

        ValidProgrammingKeyConnectedTooltip = TopBarStrings.ValidProgrammingKeyConnectedTooltip;
        InvalidProgrammingKeyConnectedTooltip = TopBarStrings.InvalidProgrammingKeyConnectedTooltip;
        EmptyProgrammingKeyConnectedTooltip = TopBarStrings.EmptyProgrammingKeyConnectedTooltip;

        EmptyAccessPointTooltip = TopBarStrings.EmptyAccessPointTooltip;
        InvalidAccessPointTooltip = TopBarStrings.InvalidAccessPointTooltip;

        HideTopBarText = TopBarStrings.HideTopBar;

        RefreshTooltipText = TopBarStrings.RefreshTooltip;

        SupportButtonText = TopBarStrings.SupportButton;
        UserGuideItemText = TopBarStrings.UserGuideItem;
        VersionInfoItemText = TopBarStrings.VersionInfoItem;

        ProfileButtonTooltipText = TopBarStrings.ProfileButtonTooltip;

        PopupDeleteSydetoIdText = TopBarStrings.PopupDeleteSydetoId;

        LanguageText = TopBarStrings.Language;

        LogOutText = SharedStrings.LogOut;

        // The lock and key tooltips are computed from localized strings at read time, so bindings
        // must be told to read them again after a language change.
        OnPropertyChanged(nameof(ValidLockTooltip));
        OnPropertyChanged(nameof(KeyTooltip));
    }

    /// <summary>
    /// Disposes of the resources used by the TopBarViewModel.
    /// </summary>
    public override void Dispose()
    {
        // Monitoring is stopped and handlers are detached so the services no longer reference this
        // instance or update it after disposal. This mirrors every subscription made in the
        // constructor.
        _networkMonitorService.Disconnect();
        _networkMonitorService.ConnectionChanged -= OnNetworkStatusChanged;
        _eventNotifier.DeviceInfoReceived -= UpdateTopBarDeviceIcon;

        UnsubscribeFromDeviceConnectionEvents();

        Messenger.Unregister<RefreshCompleteMessage>(this);
        Messenger.Unregister<DisableToolbarControls>(this);
        Messenger.Unregister<EnableToolbarControls>(this);
        Messenger.Unregister<IsBusyMessage>(this);

        // Turns off the connected-device update provider held by this view model.
        _deviceOnConnectedUpdate.TurnOff();

        // Finalization is suppressed because disposal has already released everything this class
        // set up.
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Updates the UI when the network status changes.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data.</param>
    private void OnNetworkStatusChanged(object? sender, StatusChangedEventArgs e)
    {
        // Network status events may be raised on a monitoring thread. IsServerOnline is bound to
        // the UI, so it is set through the application dispatcher.
        _dispatcherHelper.InvokeIfRequired(
            Application.Current.Dispatcher,
            () => IsServerOnline = e.Status);
    }

    /// <summary>
    /// Subscribes to the device connection events.
    /// </summary>
    private void SubscribeToDeviceConnectionEvents()
    {
        _programmingKeyProgrammingManager.NetworkErrorOccurred += OnProgrammingKeyNetworkErrorOccurred;
        _programmingKeyProgrammingManager.ProgrammingKeyConnected += OnProgrammingKeyConnected;
        _programmingKeyProgrammingManager.ProgrammingKeyDisconnected += OnProgrammingKeyDisconnected;

        _lockProgrammingManager.LockConnected += OnLockConnected;
        _lockProgrammingManager.LockDisconnected += OnLockDisconnected;

        // These two handlers update only the key fob and K5 icons. Other key types do not affect
        // the top bar state.
        _keyProgrammingManager.KeyFobConnected += OnKeyConnected;
        _keyProgrammingManager.KeyFobDisconnected += OnKeyDisconnected;
    }

    /// <summary>
    /// Unsubscribes from the device connection events.
    /// </summary>
    private void UnsubscribeFromDeviceConnectionEvents()
    {
        // These must match the subscriptions exactly, or the managers keep invoking handlers on a
        // disposed view model.
        _programmingKeyProgrammingManager.NetworkErrorOccurred -= OnProgrammingKeyNetworkErrorOccurred;
        _programmingKeyProgrammingManager.ProgrammingKeyConnected -= OnProgrammingKeyConnected;
        _programmingKeyProgrammingManager.ProgrammingKeyDisconnected -= OnProgrammingKeyDisconnected;

        _lockProgrammingManager.LockConnected -= OnLockConnected;
        _lockProgrammingManager.LockDisconnected -= OnLockDisconnected;

        _keyProgrammingManager.KeyFobConnected -= OnKeyConnected;
        _keyProgrammingManager.KeyFobDisconnected -= OnKeyDisconnected;
    }

    /// <summary>
    /// Handles the network error occurred event. This method is called when a network error occurs with the programming key.
    /// </summary>
    private void OnProgrammingKeyNetworkErrorOccurred(object? sender, EventArgs e) =>
        Messenger.Send(new NetworkErrorMessage());

    /// <summary>
    /// Handles the event when a programming key is connected.
    /// </summary>
    /// <param name="sender">The object that triggered the event.</param>
    /// <param name="args">Event arguments containing information about the connected action.</param>
    private void OnProgrammingKeyConnected(object? sender, DeviceStateEventArgs args)
    {
        // States other than these three, such as Unknown, leave the current programming key icon
        // unchanged.
        switch (args.State)
        {
            case DeviceState.Invalid:
                ProgrammingKeyState = DeviceState.Invalid;
                break;
            case DeviceState.Valid:
                ProgrammingKeyState = DeviceState.Valid;
                break;
            case DeviceState.Empty:
                ProgrammingKeyState = DeviceState.Empty;
                break;
        }
    }

    /// <summary>
    /// Handles the event when a programming key is disconnected.
    /// </summary>
    /// <param name="sender">The object that triggered the event.</param>
    /// <param name="e">Event arguments containing information about the disconnected action.</param>
    private void OnProgrammingKeyDisconnected(object? sender, EventArgs e) =>
        ProgrammingKeyState = DeviceState.Disconnected;

    /// <summary>
    /// Handles the event when a lock is connected.
    /// </summary>
    /// <param name="sender">The object that triggered the event.</param>
    /// <param name="args">Event arguments containing information about the connected lock.</param>
    private void OnLockConnected(object? sender, DeviceLockEventArgs args)
    {
        // States not listed here leave LockState unchanged.
        switch (args.Device)
        {
            case DeviceState.Valid:
                LockState = DeviceState.Valid;
                // Only a valid lock supplies parameters for ValidLockTooltip. The other
                // states change only the icon.
                ConnectedLock = args.ConnectionParameters;
                break;
            case DeviceState.Empty:
                LockState = DeviceState.Empty;
                break;
            case DeviceState.Invalid:
                LockState = DeviceState.Invalid;
                break;
            // An Unknown lock is shown with the same icon as an Invalid one.
            case DeviceState.Unknown:
                LockState = DeviceState.Invalid;
                break;
        }
    }

    /// <summary>
    /// Handles the event when a lock is disconnected.
    /// </summary>
    /// <param name="sender">The object that triggered the event.</param>
    /// <param name="e">Event arguments containing information about the disconnected lock.</param>
    private void OnLockDisconnected(object? sender, EventArgs e)
    {
        LockState = DeviceState.Disconnected;
        // Clearing the parameters empties ValidLockTooltip through its change notification.
        ConnectedLock = null;
    }

    /// <summary>
    /// Handles the event when a key is connected.
    /// </summary>
    /// <param name="sender">The object that triggered the event.</param>
    /// <param name="args">Event arguments containing information about the connected key.</param>
    private void OnKeyConnected(object? sender, DeviceConnectedEventArgs args)
    {
        switch (args.GetDeviceState())
        {
            case DeviceState.Valid:
            case DeviceState.Empty:
            case DeviceState.Invalid:
                // SetKeyState changes only the fob or K5 icon, but ConnectedKey is stored for
                // every key type. KeyTooltip then decides whether anything is shown.
                SetKeyState(args.GetConnectionParameters().Type, args.GetDeviceState());
                ConnectedKey = args.GetConnectionParameters();

                break;
        }
    }

    /// <summary>
    /// Handles the event when a key is disconnected.
    /// </summary>
    /// <param name="sender">The object that triggered the event.</param>
    /// <param name="e">Event arguments containing information about the disconnected action.</param>
    private void OnKeyDisconnected(object? sender, EventArgs e)
    {
        // The disconnect event carries no key type, so both key icons are reset along with the
        // stored parameters.
        KeyFobState = DeviceState.Disconnected;
        K5KeyState = DeviceState.Disconnected;
        ConnectedKey = null;
    }

    /// <summary>
    /// Sets the key state based on the key type.
    /// </summary>
    /// <param name="keyType">The type of the key.</param>
    /// <param name="state">The state of the key.</param>
    private void SetKeyState(KeyType keyType, DeviceState state)
    {
        switch (keyType)
        {
            case KeyType.K5Key:
                K5KeyState = state;
                break;
            case KeyType.KeyFob:
                KeyFobState = state;
                break;
        }
    }

    /// <summary>
    /// Handles the refresh complete message.
    /// </summary>
    private void OnRefreshCompleteMessage() => _dispatcherHelper.InvokeIfRequired(
        Application.Current.Dispatcher,
        () => CanRefresh = true);

    /// <summary>
    /// Enable or disable refresh command.
    /// </summary>
    /// <param name="canRefresh">True or false whether to enable.</param>
    private void UpdateCanRefreshStatus(bool canRefresh) => _dispatcherHelper.InvokeIfRequired(
        Application.Current.Dispatcher,
        () => CanRefresh = canRefresh);

    /// <summary>
    /// Updates the top bar device icons when a device connection is reported.
    /// </summary>
    /// <param name="sender">The programming manager that reported the device.</param>
    /// <param name="parameters">Event arguments containing information about the connected device.</param>
    private void UpdateTopBarDeviceIcon(object? sender, DeviceConnectionInfo parameters)
    {
        // Lock reports from this event change the icon only for Valid or Empty; any
        // other state keeps the previous LockState. Lock parameters are stored only for a
        // valid lock.
        if (sender is ILockProgrammingManager)
        {
            var lockState = parameters.State;
            if (lockState == DeviceState.Valid)
            {
                LockState = DeviceState.Valid;
                ConnectedLock = parameters.BuildLockParameters();
            }
            else if (lockState == DeviceState.Empty)
            {
                LockState = DeviceState.Empty;
            }

            return;
        }

        // Reports from any other sender, such as the programming key manager, are ignored.
        if (sender is not IKeyProgrammingManager keyProgrammingManager)
        {
            return;
        }

        var keyState = parameters.State;
        // Only Valid and Empty states from this event update the key icons. Invalid
        // or Unknown states leave them alone, unlike OnKeyConnected, which also accepts Invalid.
        if (keyState is not (DeviceState.Valid or DeviceState.Empty))
        {
            return;
        }

        // A key that is neither fob nor K5 changes no icon here, but its parameters are still
        // stored below.
        if (keyProgrammingManager.IsKeyConnected)
        {
            KeyFobState = keyState;
        }
        else if (keyProgrammingManager.IsBluetoothK5Key)
        {
            K5KeyState = keyState;
        }

        // The K5 flag is passed on to choose how the key parameters are read from the event.
        ConnectedKey = parameters.BuildKeyParameters(keyProgrammingManager.IsBluetoothK5Key);
    }

    /// <summary>
    /// Gets the tooltip text for the valid lock.
    /// </summary>
    public string ValidLockTooltip
    {
        get
        {
            // Reads the property once so the null check and the string use the same instance. With
            // no connected lock the tooltip is empty.
            var connectedLock = ConnectedLock;
            return connectedLock is null
                ? string.Empty
                : $"{CommonStrings.ValidAccessPointConnected}" +
                  $"{Environment.NewLine} •  {SharedStrings.SerialNumber}: {connectedLock.SerialNumber}" +
                  $"{Environment.NewLine} •  {CommonStrings.DstVersion}: {connectedLock.DstVersion}" +
                  $"{Environment.NewLine} •  {CommonStrings.BlocklistVersion}: {connectedLock.BlockListVersion}";
        }
    }

    /// <summary>
    /// Gets the tooltip text for the key.
    /// </summary>
    public string KeyTooltip
    {
        get
        {
            // Reads the property once so the null check and the later calls use the same instance.
            var connectedKey = ConnectedKey;
            if (connectedKey is null)
            {
                return string.Empty;
            }

            // Fob keys read the fob state; every other key type reads the K5 state. For types
            // other than fob and K5 the switch below yields null, so the tooltip is empty.
            var state = connectedKey.Type == KeyType.KeyFob ? KeyFobState : K5KeyState;
            var keyType = connectedKey.Type;

            string? baseConnectedMessage = keyType switch
            {
                KeyType.KeyFob => state switch
                {
                    DeviceState.Valid => CommonStrings.ValidKeyFobConnected,
                    DeviceState.Empty => CommonStrings.EmptyKeyFobTooltip,
                    DeviceState.Invalid => CommonStrings.InvalidKeyFobTooltip,
                    _ => null
                },
                KeyType.K5Key => state switch
                {
                    DeviceState.Valid => CommonStrings.ValidK5KeyConnected,
                    DeviceState.Empty => CommonStrings.EmptyK5KeyTooltip,
                    DeviceState.Invalid => CommonStrings.InvalidK5KeyTooltip,
                    _ => null
                },
                _ => null
            };

            // Returns an empty string rather than a header-less detail list when the key type or
            // state has no message.
            if (baseConnectedMessage is null)
            {
                return string.Empty;
            }

            return $"{baseConnectedMessage}"
                   + $"{Environment.NewLine} •  {SharedStrings.SerialNumber}: {connectedKey.SerialNumber}" +
                   $"{Environment.NewLine} •  {CommonStrings.BlocklistVersion}: {connectedKey.BlockListVersion}" +
                   $"{Environment.NewLine} •  {CommonStrings.HardwareVersion}: {connectedKey.HardwareVersion}" +
                   $"{Environment.NewLine} •  {CommonStrings.SoftwareVersion}: {connectedKey.SoftwareVersion}";
        }
    }

    /// <summary>
    /// Hides the selected language from the list of available languages.
    /// </summary>
    /// <param name="value">The selected language.</param>
    partial void OnSelectedLanguageChanged(Language value)
    {
        // Leaves the selected language out of the menu, so the menu lists only languages the user
        // can switch to. For example, with English, Finnish and Swedish available and Finnish
        // selected, only English and Swedish appear. Refresh re-applies the filter to the existing
        // view.
        AvailableLanguagesCollectionView.Filter = language => !Equals(language, value);
        AvailableLanguagesCollectionView.Refresh();
    }

    #region Commands

    /// <summary>
    /// Hides the top bar.
    /// </summary>
    [RelayCommand]
    private void HideTopBar()
    {
        // The top bar is hidden before TopBarHid is raised, so listeners already see it hidden.
        IsTopBarVisible = false;
        TopBarHid?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Opens the user guide for the relevant view.
    /// </summary>
    [RelayCommand]
    private void OpenUserGuide()
    {
        // The guide follows the page that is currently open. The locking devices tab has two
        // guides, chosen by whether its online devices view is active. An unmatched page id opens
        // the general user guide.
        var url = ManagerViewPageViewModelBase.CurrentPageId switch
        {
            var d when d == Constants.FrontPageTabId => UserInterfaceConstants.FrontPageUserGuide,
            var d when d == Constants.UsersTabId => UserInterfaceConstants.UsersUserGuide,
            var d when d == Constants.LockingDevicesTabId =>
                DevicesPageViewModel.IsOnlineDevicesViewActive
                    ? UserInterfaceConstants.OnlineDevicesUserGuide
                    : UserInterfaceConstants.LocksUserGuide,
            var d when d == Constants.ProgrammingKeysTabId => UserInterfaceConstants.ProgrammingKeysUserGuide,
            var d when d == Constants.PremisesTabId => UserInterfaceConstants.PremisesUserGuide,
            var d when d == Constants.LockGroupsTabId => UserInterfaceConstants.LockGroupsUserGuide,
            var d when d == Constants.BlockedKeysTabId => UserInterfaceConstants.BlockedKeysUserGuide,
            var d when d == Constants.AuditTrailsTabId => UserInterfaceConstants.AuditTrailsUserGuide,
            var d when d == Constants.AdministratorRolesTabId => UserInterfaceConstants.AdministratorRolesUserGuide,
            var d when d == Constants.UserRolesTabId => UserInterfaceConstants.UserRolesUserGuide,
            _ => UserInterfaceConstants.UserGuide
        };

        WebHelper.OpenUrl(url);
    }

    /// <summary>
    /// Opens up a window that displays the remote update version.
    /// </summary>
    [RelayCommand]
    private async Task OpenProgramVersionInfo()
    {
        // Awaits the release note dialog so the command stays running while the dialog is open.
        await GenericDialogHandler.ShowReleaseNoteDialog(_viewModelLocator);
    }

    /// <summary>
    /// Disables further refreshing and requests a refresh of the data.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanRefresh))]
    private void Refresh()
    {
        // Disabling refresh before sending the request stops a second click from starting another
        // refresh. CanRefresh returns to true only when RefreshCompleteMessage,
        // EnableToolbarControls or a not-busy message arrives.
        CanRefresh = false;
        Messenger.Send(new StartRefreshMessage());
    }

    /// <summary>
    /// Changes the language based on user input.
    /// </summary>
    [RelayCommand]
    private void SelectLanguage(Language language)
    {
        // Setting SelectedLanguage first re-filters the menu. The localization service then
        // switches language before other view models are notified, so they read strings in the new
        // language. The language is then stored in Remember Me for later sessions.
        SelectedLanguage = language;
        _localizationService.SetLanguage(language);

        Messenger.Send(new LanguageChangedMessage(language));

        _rememberMeService.SetLanguage(language.LanguageCode);
    }

    #endregion
}
