/*
 * Main window that hosts the application's tabbed pages, opens the modal management wizards and
 * turns background programming events into snackbar notices. Navigation ids from the navigation
 * bar or an OpenTabMessage go through NavigateTo into TabOpen, which keeps at most one tab per id
 * and switches the toolbar on for the first tab and off after the last one closes. Messenger
 * registrations and client-event subscriptions made in the constructor stay live until
 * UnregisterEventsAndMessenger runs on logout, on account deletion, on a customer-system switch or
 * on Dispose. The owner learns about exit, logout, deletion logout and system switches through the
 * four public events.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.Login.Messages;
using dalbeNia.wpf.IxneZo.AdministratorRoles;
using dalbeNia.wpf.IxneZo.AdministratorRoles.Manage;
using dalbeNia.wpf.IxneZo.AuditTrails;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Controls;
using dalbeNia.wpf.IxneZo.Common.Controls.OverflowTabControl;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using dalbeNia.wpf.IxneZo.Common.Dialogs.DeleteSydetoIdDialog;
using dalbeNia.wpf.IxneZo.Devices;
using dalbeNia.wpf.IxneZo.Devices.LockGroups;
using dalbeNia.wpf.IxneZo.Devices.LockGroups.Manage;
using dalbeNia.wpf.IxneZo.Devices.Program;
using dalbeNia.wpf.IxneZo.FrontPage;
using dalbeNia.wpf.IxneZo.Keys;
using dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;
using dalbeNia.wpf.IxneZo.Messages;
using dalbeNia.wpf.IxneZo.NavigationBar;
using dalbeNia.wpf.IxneZo.Premises;
using dalbeNia.wpf.IxneZo.Premises.Manage;
using dalbeNia.wpf.IxneZo.Premises.PrivatePremises;
using dalbeNia.wpf.IxneZo.ProgrammingKeys;
using dalbeNia.wpf.IxneZo.ProgrammingKeys.Manage;
using dalbeNia.wpf.IxneZo.UserRoles;
using dalbeNia.wpf.IxneZo.Users;
using MaterialDesignThemes.Wpf;
using Microsoft.Xaml.Behaviors.Core;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Application.Programming;
using JaldaTra.Domain.Identity;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using SharpVectors.Converters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;

namespace dalbeNia.wpf.IxneZo;

public partial class JaldaTraView : Window, IDisposable
{
    private readonly ICognitoAuthService _authenticationProvider;
    private readonly IClientEvents _eventNotifier;
    private readonly IPermissionChecker _authorizationProvider;
    private readonly IMessenger _messenger;
    private readonly ILocalizationService _localizationService;
    /// <summary>
    /// Holds the selected customer system; it is cleared on logout and on account deletion, and set
    /// only after a switch has authenticated.
    /// </summary>
    private readonly ISelectionState _customerSystemCache;
    private readonly IRememberMeStore _rememberMeService;
    /// <summary>
    /// Built here rather than injected, and bound to the NavBar element found in the constructor;
    /// its NavigationButtonClicked event drives NavigateTo.
    /// </summary>
    private readonly NavigationBarViewModel _viewModel;
    private readonly IViewModelLocator _viewModelLocator;
    private readonly IWindowLocator _windowLocator;

    /// <summary>
    /// Raised for the owner to act on; the window itself never closes, logs out or switches systems
    /// beyond raising these.
    /// </summary>
    public event EventHandler? ApplicationExitRequested;
    public event EventHandler? LogOutRequested;
    public event EventHandler? LogOutWhenSydetoIdDeletedRequested;
    public event EventHandler? CustomerSystemChangeRequested;

    public NavigationBarViewModel NavigationBarViewModel => _viewModel;

    private IViewModelLocator ViewModelLocator => _viewModelLocator;
    private IWindowLocator WindowLocator => _windowLocator;

    public JaldaTraView(
        IWindowLocator windowLocator,
        IViewModelLocator viewModelLocator,
        ICognitoAuthService authenticationProvider,
        ISnackbarMessageQueue snackbarMessageQueue,
        IClientEvents eventNotifier,
        IPermissionChecker authorizationProvider,
        IMessenger messenger,
        ILocalizationService localizationService,
        ISelectionState customerSystemCache,
        IRememberMeStore rememberMeService
        )
    {
        // InitializeComponent must run first so that NavBar, MainView and both snackbars exist
        // before they are looked up or configured below.
        InitializeComponent();

        _windowLocator = windowLocator;
        _viewModelLocator = viewModelLocator;
        _authenticationProvider = authenticationProvider;
        _eventNotifier = eventNotifier;
        _authorizationProvider = authorizationProvider;
        _messenger = messenger;
        _localizationService = localizationService;
        _customerSystemCache = customerSystemCache;
        _rememberMeService = rememberMeService;

        // If the XAML has no NavBar element, the view model is still created and its clicks still
        // navigate, but nothing displays it.
        NavigationBar.NavigationBar? navigationBar = FindName("NavBar") as NavigationBar.NavigationBar;
        _viewModel = new NavigationBarViewModel(_authorizationProvider, messenger, localizationService);

        if (navigationBar is not null)
        {
            navigationBar.DataContext = NavigationBarViewModel;
        }

        // Subscribed before the front page opens below, so the navigation bar and the initial tab
        // share the same NavigateTo path.
        NavigationBarViewModel.NavigationButtonClicked += NavigateTo;

        // The cast ties the injected queue to MaterialDesign's concrete SnackbarMessageQueue; any
        // other implementation throws InvalidCastException here.
        TimedMainViewSnackbar.MessageQueue = (SnackbarMessageQueue)snackbarMessageQueue;

        // These handlers may be invoked off the UI thread, which is why the snackbar path marshals
        // through the Dispatcher.
        _eventNotifier.TimePacketNotReceived += OnTimePacketNotReceived;
        _eventNotifier.BlocklistReceived += OnBlocklistUpdate;
        _eventNotifier.DstReceived += OnDSTUpdate;
        _eventNotifier.AckPacketReadFromProgrammingKey += OnAckPacketReadFromProgrammingKey;
        _eventNotifier.AckPacketReadErrorFromProgrammingKey += OnAckPacketReadErrorFromProgrammingKey;
        _eventNotifier.ErrorSendingAckPacketToServer += OnErrorSendingAckPacketToServer;

        // The logout request is answered with the Task returned by OnUserLoggingOutRequest, so the
        // sender awaits the sign-out result. The static lambda receives this window as recipient
        // and captures nothing.
        _messenger.Register<JaldaTraView, UserLogOutRequest>(this, static (recipient, message) => message.Reply(recipient.OnUserLoggingOutRequest()));

        _messenger.Register<OpenTabMessage>(this, OnOpenTabMessage);
        _messenger.Register<OpenPremisesManagerMessage>(this, OnOpenPremisesManagerMessage);
        _messenger.Register<OpenAdminRolesManagerMessage>(this, OnOpenAdminRolesManagerMessage);
        _messenger.Register<OpenProgrammingKeysManagerMessage>(this, OnOpenProgrammingKeysManagerMessage);
        _messenger.Register<OpenAccessPointsManagerMessage>(this, OnOpenAccessPointsManagerMessage);
        _messenger.Register<OpenAccessPointsGroupsManagerMessage>(this, OnOpenAccessPointsGroupsManagerMessage);
        _messenger.Register<OpenUserRolesManagerMessage>(this, OnOpenUserRolesManagerMessage);
        _messenger.Register<OpenBlocklistManagerMessage>(this, OnOpenBlocklistManagerMessage);
        _messenger.Register<OpenPrepareAccessPointsManagerMessage>(this, OnOpenPrepareAccessPointsManagerMessage);
        _messenger.Register<OpenPrivatePremisesManagerMessage>(this, OnOpenPrivatePremisesManagerMessage);
        _messenger.Register<ShowSnackbarMessage>(this, OnShowSnackBarMessage);
        _messenger.Register<NetworkErrorMessage>(this, OnShowNetworkErrorMessage);
        _messenger.Register<ShowDeleteSydetoIdDialogMessage>(this, OnShowDeleteSydetoIdDialogMessage);

        // Every Register call here has a matching Unregister in UnregisterEventsAndMessenger; a
        // registration added without one outlives logout.
        _messenger.Register<LanguageChangedMessage>(this, OnLanguageChanged);

        DataContextChanged += OnDataContextChanged;

        // Opening the front page here makes it the first tab, so TabOpen also sends
        // EnableToolbarControls during construction.
        NavigateTo(Constants.FrontPageTabId);

        // Published through a static property, so the most recently constructed window replaces
        // any earlier one.
        WpfWindowScaler.MainWpfWindow = this;
        WinApiHelper.SetWindowTitleBarColor(this, "SurfaceContainerHighestColor");
    }

    public void Dispose()
    {
        UnregisterEventsAndMessenger();
    }

    #region "Event handling"

    private bool GetIsWizardOpen()
    {
        // Runs synchronously on the UI thread because Application.Current.Windows may only be read
        // there. Any open window whose type name contains "Wizard" counts, for example
        // ManageLockGroupsWizard or ProgramLocksWizard.
        return Dispatcher.Invoke(static () => Application.Current.Windows.Cast<Window>().Any(static w => w.GetType().Name.Contains("Wizard")));
    }

    private void OnShowNetworkErrorMessage(object recipient, NetworkErrorMessage message)
    {
        // Network errors are suppressed while a wizard dialog is open, so they do not show behind
        // the modal window.
        if (GetIsWizardOpen())
        {
            return;
        }

        switch (message)
        {
            // This type pattern matches any non-null message, so every network error that gets
            // past the wizard check is shown with the default duration.
            case NetworkErrorMessage:
                ShowSnackbar(message.Message, UserInterfaceConstants.DefaultSnackbarDurationTimeSpan);
                break;
        }
    }

    private void ShowWizard(IxneZoWizardViewModelBase viewModel, Window window)
    {
        // The DataContext is set before ShowDialog, which blocks until the wizard closes; only
        // then does RefreshMessage go out, so pages reload after any changes the wizard made.
        window.DataContext = viewModel;
        window.ShowDialog();
        _messenger.Send<RefreshMessage>();
    }

    private void DispatchedShowSnackbar(string message, TimeSpan duration)
    {
        // Goes to the timed snackbar. The close icon is the action content, and the action handler
        // receives the fixed argument false, so clicking it sets IsActive to false and dismisses
        // the notice before its duration ends.
        TimedMainViewSnackbar.MessageQueue?.Enqueue(message, new SvgBitmap
        {
            MaxWidth = 14,
            MaxHeight = 14,
            UriSource = new Uri($"pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/close.svg")
        }, isActive =>
        {
            TimedMainViewSnackbar.IsActive = isActive;
        }, false, false, false, duration);
    }

    private void OnShowSnackBarMessage(object recipient, ShowSnackbarMessage message)
    {
        switch (message)
        {
            // Eternal notices use the separate endless snackbar, which has no timeout and stays up
            // until its close action runs, independent of the timed queue.
            case ShowSnackbarMessage when message.IsEternal:
                ShowEternalSnackbar(message.Message);
                break;
            case ShowSnackbarMessage when message.Duration is not null:
                // The guard above already requires a value, so the MinValue fallback is not
                // reached; only the null-coalescing form is needed to unwrap the nullable.
                var value = message.Duration ?? TimeSpan.MinValue;
                ShowSnackbar(message.Message, value);
                break;
            default:
                // Messages with neither flag nor duration fall back to the default duration given
                // in seconds.
                ShowSnackbar(message.Message, TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration));
                break;
        }
    }

    /// <summary>
    /// Also exposed as a generated CloseSnackbarMessageCommand; the eternal snackbar's action wraps
    /// the same method in an ActionCommand.
    /// </summary>
    [RelayCommand]
    private void CloseSnackbarMessage()
    {
        EndlessMainViewSnackbar.IsActive = false;
    }

    private void ShowEternalSnackbar(string message)
    {
        // A fresh SnackbarMessage replaces whatever the endless snackbar was showing, so only the
        // latest eternal notice is visible.
        var snackbarMessage = new SnackbarMessage
        {
            ActionContent = new SvgBitmap
            {
                MaxWidth = 14,
                MaxHeight = 14,
                UriSource = new Uri($"pack://application:,,,/dalbenia.wpf;component/Resources/IxneZo/Icons/close.svg")
            },
            ActionCommand = new ActionCommand(CloseSnackbarMessage),
            Content = message,
        };

        EndlessMainViewSnackbar.Message = snackbarMessage;
        EndlessMainViewSnackbar.IsActive = true;
    }

    private void ShowSnackbar(string message, TimeSpan duration)
    {
        // Invoke is synchronous: a background caller waits until the notice is enqueued, and calls
        // from the UI thread run inline.
        Dispatcher.Invoke(() => DispatchedShowSnackbar(message, duration));
    }

    private void OnAckPacketReadErrorFromProgrammingKey(object? sender, System.Exception exception)
    {
        GenericDialogHandler.ShowErrorDialog(exception);
    }

    private void OnAckPacketReadFromProgrammingKey(object? sender, EventArgs e)
    {
        ShowSnackbar(CommonStrings.ProgrammingKeyAckPacketRead, TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration));
    }

    private void OnTimePacketNotReceived(object? sender, TimePacketFailureCode e)
    {
        // Failure codes not listed here produce no notice.
        switch (e)
        {
            case TimePacketFailureCode.ProgrammingServiceError:
                ShowSnackbar(CommonStrings.TimePacketProgrammingFailed, TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration));

                break;
            case TimePacketFailureCode.LockProgrammingError:
                ShowSnackbar(CommonStrings.TimePacketLockProgrammingFailed, TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration));

                break;
            case TimePacketFailureCode.ProgrammingKeyError:
                ShowSnackbar(CommonStrings.TimePacketKeyProgrammingFailed, TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration));

                break;
            case TimePacketFailureCode.ServerError:
                ShowSnackbar(CommonStrings.TimePacketServerError, TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration));

                break;
        }
    }

    private void OnBlocklistUpdate(object? sender, BlocklistProgrammingState e)
    {
        // This branches on the sender's type, not only on the state. The bare
        // ILockProgrammingManager case swallows every other lock state, and because it comes
        // first, a sender that implements both interfaces is reported as a lock. A key sender in
        // any other state falls through and shows nothing.
        switch (sender)
        {
            case ILockProgrammingManager when e is BlocklistProgrammingState.ProgrammingSucceeded:
                ShowSnackbar(CommonStrings.LockBlocklistUpdateProgrammingSucceeded, TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration));
                break;
            case ILockProgrammingManager when e is BlocklistProgrammingState.ProgrammingFailed:
                ShowSnackbar(CommonStrings.LockBlocklistUpdateProgrammingFailed, TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration));
                break;
            case ILockProgrammingManager:
                break;

            case IProgrammingKeyProgrammingManager when e is BlocklistProgrammingState.ProgrammingSucceeded:
                ShowSnackbar(CommonStrings.KeyBlocklistUpdateProgrammingSucceeded, TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration));
                break;
            case IProgrammingKeyProgrammingManager when e is BlocklistProgrammingState.ProgrammingFailed:
                ShowSnackbar(CommonStrings.KeyBlocklistUpdateProgrammingFailed, TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration));
                break;
        }
    }

    /// <summary>
    /// Only lock senders are reported, and only for the succeeded and failed states; any other
    /// sender or state shows nothing. The same BlocklistProgrammingState enum carries the DST
    /// outcome.
    /// </summary>
    private void OnDSTUpdate(object? sender, BlocklistProgrammingState e)
    {
        switch (sender)
        {
            case ILockProgrammingManager when e is BlocklistProgrammingState.ProgrammingSucceeded:
                ShowSnackbar(CommonStrings.LockDSTUpdateProgrammingSucceeded, TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration));
                break;
            case ILockProgrammingManager when e is BlocklistProgrammingState.ProgrammingFailed:
                ShowSnackbar(CommonStrings.LockDSTUpdateProgrammingFailed, TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration));
                break;
        }
    }

    #endregion

    private void MainView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // If no tabs are open when clicking on a menu item, selection changed is fired treating a null as a selected item
        if (MainView.SelectedIndex == -1)
        {
            return;
        }

        // Items that are not IxneZoTabItem with UserControl content are ignored and leave the
        // current page id unchanged.
        switch (MainView.Items[MainView.SelectedIndex])
        {
            case IxneZoTabItem { Content: UserControl content }:
                // Set the TabItems viewmodel as the JaldaTraViewModels` current page
                if (content.DataContext is ManagerViewPageViewModelBase viewModel)
                {
                    // CurrentPageId is static, so every ManagerViewPageViewModelBase sees the id
                    // of the selected tab; TabClose resets it to Guid.Empty when the last tab
                    // goes.
                    ManagerViewPageViewModelBase.CurrentPageId = viewModel.PageId;
                    if (viewModel is DevicesPageViewModel devicesPageViewModel)
                    {
                        // Also static: records whether the selected devices tab is showing its
                        // online-devices view, for example true after navigating with
                        // OnlineDevicesTabId.
                        DevicesPageViewModel.IsOnlineDevicesViewActive = devicesPageViewModel.CurrentLockingDeviceView.Type ==
                                                                         DeviceBrowserView.OnlineDevices;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Guid values cannot be compile-time constants, so each case uses an empty property pattern
    /// with a when guard. Ids not listed fall through and open nothing.
    /// </summary>
    private void NavigateTo(Guid id)
    {
        if (FindName("MainView") is not TabControl mainTabControl)
        {
            return;
        }
        // Only one open tab per tab type
        switch (id)
        {
            case { } when id == Constants.UsersTabId:
                TabOpen(JaldaTra.Shared.SharedStrings.Users, Constants.UsersTabId, () => new UsersPage(this.ViewModelLocator, _localizationService));
                break;
            case { } when id == Constants.UserRolesTabId:
                TabOpen(JaldaTra.Shared.SharedStrings.UserRoles, Constants.UserRolesTabId, () => new UserRolesPage(this.ViewModelLocator, _localizationService));
                break;
            case { } when id == Constants.AdministratorRolesTabId:
                TabOpen(JaldaTra.Shared.SharedStrings.AdministratorRoles, Constants.AdministratorRolesTabId, () => new AdministratorRolesPage(this.ViewModelLocator, _localizationService));
                break;
            case { } when id == Constants.PremisesTabId:
                TabOpen(JaldaTra.Shared.SharedStrings.Premises, Constants.PremisesTabId, () => new PremisesPage(this.ViewModelLocator, _localizationService));
                break;
            case { } when id == Constants.LockingDevicesTabId:
            {
                // Every tab is a IxneZoTabItem with a Guid Tag, as TabOpen sets it. Any other
                // item makes Cast or the unboxing throw.
                var item = mainTabControl.Items.Cast<IxneZoTabItem>().FirstOrDefault(static x => (Guid)x.Tag == Constants.LockingDevicesTabId);
                // Locks and online devices share one tab id, so both views live in one tab. When
                // it is already open, its view is switched back to Locks and it is selected;
                // TabOpen below then finds the same tab and does not call the factory. Single
                // throws unless exactly one view of that type exists.
                if (item is not null)
                {
                    DevicesPage devicesPage = (DevicesPage)item.Content;
                    DevicesPageViewModel? vm = devicesPage.DevicesPageViewModel;
                    if (vm is not null)
                    {
                        vm.CurrentLockingDeviceView = devicesPage.DevicesPageViewModel.LockingDeviceViews.Single(static o => o.Type == DeviceBrowserView.Locks);
                    }

                    mainTabControl.SelectedItem = item;
                }

                // Reached whether or not the tab existed; a new DevicesPage keeps whatever default
                // view its view model starts with.
                TabOpen(CommonStrings.LockingDevices, Constants.LockingDevicesTabId, () => new DevicesPage(this.ViewModelLocator, _localizationService));
                break;
            }
            case { } when id == Constants.OnlineDevicesTabId:
            {
                // The view model resolved from the locator is set to online devices before any tab
                // is checked. Whether this instance is the one a page uses depends on the
                // locator's lifetime rules.
                var devicesPageViewModel = this.ViewModelLocator.Resolve<DevicesPageViewModel>();
                devicesPageViewModel.CurrentLockingDeviceView = devicesPageViewModel.LockingDeviceViews.Single(static o => o.Type == DeviceBrowserView.OnlineDevices);

                var item = mainTabControl.Items.Cast<IxneZoTabItem>().FirstOrDefault(static x => (Guid)x.Tag == Constants.LockingDevicesTabId);
                if (item is not null)
                {
                    DevicesPage devicesPage = (DevicesPage)item.Content;
                    DevicesPageViewModel? vm = devicesPage.DevicesPageViewModel;
                    if (vm is not null)
                    {
                        vm.CurrentLockingDeviceView = devicesPage.DevicesPageViewModel.LockingDeviceViews.Single(static o => o.Type == DeviceBrowserView.OnlineDevices);
                    }

                    mainTabControl.SelectedItem = item;
                }

                // A new tab gets CreateOnlineDevicesPage, so it opens straight on the online view
                // instead of the default.
                TabOpen(CommonStrings.LockingDevices, Constants.LockingDevicesTabId, CreateOnlineDevicesPage);
                break;
            }
            case { } when id == Constants.LockGroupsTabId:
                TabOpen(JaldaTra.Shared.SharedStrings.LockGroups, Constants.LockGroupsTabId, () => new LockGroupsPage(this.ViewModelLocator, _localizationService));
                break;
            case { } when id == Constants.ProgrammingKeysTabId:
                TabOpen(dalbeNia.wpf.IxneZo.ProgrammingKeys.ProgrammingKeysStrings.ProgrammingKeys, Constants.ProgrammingKeysTabId,
                    () => new ProgrammingKeysPage(this.ViewModelLocator, _localizationService));
                break;
            case { } when id == Constants.BlockedKeysTabId:
                TabOpen(KeysStrings.BlockedKeys, Constants.BlockedKeysTabId,
                    () => new BlockedKeysPage(this.ViewModelLocator, _localizationService));
                break;
            case { } when id == Constants.FrontPageTabId:
                TabOpen(FrontPageStrings.FrontPage_Name, Constants.FrontPageTabId, () => new FrontPage.FrontPage(this.ViewModelLocator, _localizationService));
                break;
            case { } when id == Constants.AuditTrailsTabId:
            {
                // The view model is resolved even when the audit tab is already open, because
                // resolution happens before TabOpen checks for an existing tab.
                var dataContext = this.ViewModelLocator.Resolve<AuditTrailsPageViewModel>();
                TabOpen(JaldaTra.Shared.SharedStrings.AuditTrails, Constants.AuditTrailsTabId, () => new AuditTrailsPage(_localizationService)
                {
                    DataContext = dataContext
                });
                break;
            }
        }
    }

    private object CreateOnlineDevicesPage()
    {
        var devicesPage = new DevicesPage(this.ViewModelLocator, _localizationService);
        DevicesPageViewModel? vm = devicesPage.DevicesPageViewModel;
        if (vm is not null)
        {
            // Mirrors the existing-tab branch in NavigateTo, so a freshly opened online tab and a
            // reused one both land on the online view.
            vm.CurrentLockingDeviceView = devicesPage.DevicesPageViewModel.LockingDeviceViews.Single(static o => o.Type == DeviceBrowserView.OnlineDevices);
        }

        return devicesPage;
    }

    private void OnOpenAccessPointsGroupsManagerMessage(object recipient, OpenAccessPointsGroupsManagerMessage message)
    {
        // Each wizard handler resolves a window and its view model separately and joins them in
        // ShowWizard, which sets the DataContext.
        var window = WindowLocator.ResolveWindow<ManageLockGroupsWizard>();
        var viewModel = ViewModelLocator.Resolve<IxneZoWizardViewModelBase<ManageLockGroupsRoute>>();
        viewModel.UserGuide = UserInterfaceConstants.LockGroupsWizardUserGuide;
        ShowWizard(viewModel, window);
    }

    private void OnOpenAccessPointsManagerMessage(object recipient, OpenAccessPointsManagerMessage message)
    {
        var window = WindowLocator.ResolveWindow<ManageDevicesWizard>();
        // This wizard is shown without a UserGuide being assigned.
        var viewModel = ViewModelLocator.Resolve<ManageDevicesWizardViewModel>();
        ShowWizard(viewModel, window);
    }

    private void OnOpenAdminRolesManagerMessage(object recipient, OpenAdminRolesManagerMessage message)
    {
        var window = WindowLocator.ResolveWindow<ManageAdministratorRolesWizard>();
        var viewModel = ViewModelLocator.Resolve<IxneZoWizardViewModelBase<ManageAdministratorRolesRoute>>();
        viewModel.UserGuide = UserInterfaceConstants.AdministratorRolesWizardUserGuide;
        ShowWizard(viewModel, window);
    }

    private void OnOpenBlocklistManagerMessage(object recipient, OpenBlocklistManagerMessage message)
    {
        var window = WindowLocator.ResolveWindow<ManageBlocklistGroupsWizard>();
        var viewModel = ViewModelLocator.Resolve<IxneZoWizardViewModelBase<ManageBlocklistGroupsRoute>>();
        viewModel.UserGuide = UserInterfaceConstants.ManagerKeyBlockingGroupsWizard;
        ShowWizard(viewModel, window);
    }


    private void OnOpenPrivatePremisesManagerMessage(object recipient, OpenPrivatePremisesManagerMessage message)
    {
        var window = WindowLocator.ResolveWindow<ManagePrivatePremisesWizard>();
        var viewModel = ViewModelLocator.Resolve<IxneZoWizardViewModelBase<ManagePrivatePremisesRoute>>();

        viewModel.UserGuide = UserInterfaceConstants.PrivatePremisesWizardUserGuide;

        ShowWizard(viewModel, window);
    }

    private void OnOpenPremisesManagerMessage(object recipient, OpenPremisesManagerMessage message)
    {
        // CreateNew decides between the create wizard and the manage wizard; both use the same
        // premises user guide.
        if (message.CreateNew)
        {
            var window = WindowLocator.ResolveWindow<CreatePremisesWizard>();
            var viewModel = ViewModelLocator.Resolve<IxneZoWizardViewModelBase<CreatePremisesRoute>>();
            viewModel.UserGuide = UserInterfaceConstants.PremisesWizardUserGuide;
            ShowWizard(viewModel, window);
        }
        else
        {
            var window = WindowLocator.ResolveWindow<ManagePremisesWizard>();
            var viewModel = ViewModelLocator.Resolve<IxneZoWizardViewModelBase<ManagePremisesRoute>>();
            viewModel.UserGuide = UserInterfaceConstants.PremisesWizardUserGuide;
            ShowWizard(viewModel, window);
        }
    }

    /// <summary>
    /// async void: the messenger's Send returns at the first await, and the wizard appears only
    /// after Initialize completes.
    /// </summary>
    private async void OnOpenPrepareAccessPointsManagerMessage(object recipient, OpenPrepareAccessPointsManagerMessage message)
    {
        var window = WindowLocator.ResolveWindow<ProgramLocksWizard>();
        var viewModel = ViewModelLocator.Resolve<ProgramLocksWizardViewModel>();

        await viewModel.Initialize();

        ShowWizard(viewModel, window);
    }

    private void OnOpenProgrammingKeysManagerMessage(object recipient, OpenProgrammingKeysManagerMessage message)
    {
        var window = WindowLocator.ResolveWindow<ManageProgrammingKeysWizard>();
        var viewModel = ViewModelLocator.Resolve<ManageProgrammingKeysWizardViewModel>();

        viewModel.UserGuide = UserInterfaceConstants.ProgrammingKeysWizardUserGuide;
        ShowWizard(viewModel, window);
    }

    private void OnOpenTabMessage(object recipient, OpenTabMessage message)
    {
        NavigateTo(message.Id);
    }

    private void OnOpenUserRolesManagerMessage(object recipient, OpenUserRolesManagerMessage message)
    {
        var window = WindowLocator.ResolveWindow<ManageUserRolesWizard>();
        var viewModel = ViewModelLocator.Resolve<IxneZoWizardViewModelBase<UserRolesRoute>>();

        viewModel.UserGuide = UserInterfaceConstants.UserRolesWizardUserGuide;

        ShowWizard(viewModel, window);
    }

    /// <summary>
    /// On success the cache is cleared and subscriptions are dropped before LogOutRequested fires,
    /// so the owner tears down a window that no longer reacts to messages. On failure the error
    /// text decides the second flag: an error such as "NetworkTimeout" yields (false, true), one
    /// such as "InvalidToken" yields (false, false).
    /// </summary>
    private async Task<(bool isLoggedOut, bool isNetworkError)> OnUserLoggingOutRequest()
    {
        var authenticationResponse = await _authenticationProvider.SignOut();

        if (authenticationResponse.IsSuccessful)
        {
            _customerSystemCache.ClearSelection();
            UnregisterEventsAndMessenger();
            LogOutRequested?.Invoke(this, EventArgs.Empty);
            return (true, false);
        }

        return authenticationResponse.Error.Contains("Network", StringComparison.InvariantCultureIgnoreCase)
            ? (false, true)
            : (false, false);
    }

    private async void OnCustomerSystemSelectorChangeRequested(object? sender, Login.CustomerSystemItem item)
    {
        try
        {
            // Any exception from Authenticate aborts the switch; the current selection,
            // remember-me entry and subscriptions stay as they were.
            await _authenticationProvider.Authenticate(
                item.CustomerSystemId,
                item.DisplayName,
                item.Region);
        }
        catch (Exception)
        {
            _messenger.Send<ShowSnackbarMessage>(new ShowSnackbarMessage(CommonStrings.NetworkError, true, null));
            return;
        }

        // The switch is recorded only after authentication succeeds. The remember-me entry is
        // remembered as the last one chosen in its environment.
        _customerSystemCache.SetSelectedId(item.CustomerSystemId);
        _rememberMeService.StoreEnvironment(item.Environment, item.CustomerSystemId);

        // Subscriptions are dropped before the owner hears about the switch, so it can replace
        // this window without old handlers still running.
        UnregisterEventsAndMessenger();

        CustomerSystemChangeRequested?.Invoke(this, EventArgs.Empty);
    }

    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Moving the subscription from the old view model to the new one keeps exactly one
        // selector wired to this window; a replaced view model would otherwise still trigger
        // switches.
        if (e.OldValue is JaldaTraViewModel oldValue)
        {
            oldValue.TopBarViewModel.CustomerSystemSelectorViewModel.CustomerSystemChangeRequested -= OnCustomerSystemSelectorChangeRequested;
        }

        if (e.NewValue is JaldaTraViewModel newValue)
        {
            newValue.TopBarViewModel.CustomerSystemSelectorViewModel.CustomerSystemChangeRequested += OnCustomerSystemSelectorChangeRequested;
        }
    }

    private void TabClose(object sender, RoutedEventArgs e)
    {
        // Only tabs inside a TabControl are closed; any other sender is ignored.
        if (sender is not IxneZoTabItem item ||
            item.Parent is not TabControl tc)
        {
            return;
        }

        // The page's view model is disposed before the tab leaves the control, so a closed page
        // does not keep its own subscriptions alive.
        if (item.Content is UserControl uc &&
            uc.DataContext is IDisposable disposable)
        {
            disposable.Dispose();
        }

        tc.Items.Remove(item);

        // Counterpart of TabOpen's enable step: the toolbar goes off and the shared page id is
        // cleared only when no tab remains.
        if (tc.Items.Count == 0)
        {
            ManagerViewPageViewModelBase.CurrentPageId = Guid.Empty;
            _messenger.Send(new DisableToolbarControls());
        }
    }

    private void TabOpen(string header, Guid id, Func<object> contentFactory)
    {
        if (FindName("MainView") is not TabControl mainTabControl)
        {
            return;
        }

        // An empty header, such as a missing localized string, stops the tab from opening at all.
        if (string.IsNullOrEmpty(header))
        {
            return;
        }

        var headerTextBlock = new TextBlock
        {
            Text = header,
            Style = (Style)FindResource("MaterialDesignTitleSmallTextBlock")
        };

        // Tabs are matched by their Guid Tag. For an id already open the tab is selected and the
        // factory is never called, so no second page is built.
        var openedThisIdAlready = mainTabControl.Items.Cast<IxneZoTabItem>().FirstOrDefault(x => (Guid)x.Tag == id);
        if (openedThisIdAlready is not null)
        {
            mainTabControl.SelectedItem = openedThisIdAlready;
            return;
        }

        var content = contentFactory();
        var addThisTab = new IxneZoTabItem()
        {
            Header = headerTextBlock,
            Tag = id,
            Content = content,
            CloseTabToolTip = CommonStrings.TabControl_CloseTooltip,
            HorizontalAlignment = HorizontalAlignment.Left,
        };

        // Checked before the add, so EnableToolbarControls is sent only on the change from zero
        // tabs to one.
        if (mainTabControl.Items.Count == 0)
        {
            _messenger.Send(new EnableToolbarControls());
        }

        mainTabControl.Items.Add(addThisTab);
        mainTabControl.SelectedItem = addThisTab;

        // TabClose handles this tab's close from now on and does the disposing and toolbar
        // bookkeeping.
        addThisTab.Closed += TabClose;
    }

    private void This_Closing(object sender, CancelEventArgs e)
    {
        // The CancelEventArgs itself is forwarded, so a handler can set Cancel to keep the window
        // open.
        ApplicationExitRequested?.Invoke(this, e);
    }

    private void OnLanguageChanged(object recipient, LanguageChangedMessage message)
    {
        // The culture is refreshed first so the localized string properties read below return the
        // new language.
        _localizationService.RefreshCulture();
        var tabControl = FindName("MainView") as TabControl;

        if (tabControl != null)
        {
            // Each tab gets a new TextBlock header built from its Tag, mirroring how TabOpen
            // builds headers; any item that is not IxneZoTabItem with a Guid Tag throws here.
            foreach (IxneZoTabItem tab in tabControl.Items)
            {
                var tabId = (Guid)tab.Tag;
                var localizedHeader = GetLocalizedTabHeader(tabId);

                var headerTextBlock = new TextBlock
                {
                    Text = localizedHeader,
                    Style = (Style)FindResource("MaterialDesignTitleSmallTextBlock")
                };

                tab.Header = headerTextBlock;
                tab.CloseTabToolTip = CommonStrings.TabControl_CloseTooltip;
            }
        }
    }

    private string GetLocalizedTabHeader(Guid tabId)
    {
        // Uses the same guarded Guid cases as NavigateTo. Both device ids map to one title because
        // they share a tab; an unknown id yields an empty header rather than skipping the tab.
        return tabId switch
        {
            { } when tabId == Constants.UsersTabId => JaldaTra.Shared.SharedStrings.Users,
            { } when tabId == Constants.UserRolesTabId => JaldaTra.Shared.SharedStrings.UserRoles,
            { } when tabId == Constants.AdministratorRolesTabId => JaldaTra.Shared.SharedStrings.AdministratorRoles,
            { } when tabId == Constants.PremisesTabId => JaldaTra.Shared.SharedStrings.Premises,
            { } when tabId == Constants.LockingDevicesTabId => CommonStrings.LockingDevices,
            { } when tabId == Constants.OnlineDevicesTabId => CommonStrings.LockingDevices,
            { } when tabId == Constants.LockGroupsTabId => JaldaTra.Shared.SharedStrings.LockGroups,
            { } when tabId == Constants.ProgrammingKeysTabId => dalbeNia.wpf.IxneZo.ProgrammingKeys.ProgrammingKeysStrings.ProgrammingKeys,
            { } when tabId == Constants.BlockedKeysTabId => KeysStrings.BlockedKeys,
            { } when tabId == Constants.FrontPageTabId => FrontPageStrings.FrontPage_Name,
            { } when tabId == Constants.AuditTrailsTabId => JaldaTra.Shared.SharedStrings.AuditTrails,
            _ => string.Empty
        };
    }

    private async void OnShowDeleteSydetoIdDialogMessage(object? sender, ShowDeleteSydetoIdDialogMessage message)
    {
        try
        {
            var userName = _authorizationProvider.GetUserName();

            // Only a successful deletion acts; any other dialog result leaves the user signed in
            // and the window unchanged.
            switch (await GenericDialogHandler.ShowDeleteSydetoIdDialog(this.ViewModelLocator, userName, true, UserInterfaceConstants.MainDialog))
            {
                case DeleteSydetoIdStatus.DeletionSucceeded:
                    // The sign-out result is not checked; selection clearing, unsubscription and
                    // the deletion logout event follow regardless.
                    await _authenticationProvider.SignOut();
                    _customerSystemCache.ClearSelection();
                    UnregisterEventsAndMessenger();
                    this.LogOutWhenSydetoIdDeletedRequested?.Invoke(this, EventArgs.Empty);
                    return;
            }
        }
        catch (Exception)
        {
            _messenger.Send<ShowSnackbarMessage>(new ShowSnackbarMessage("sydeTo ID deletion failed", true, null));
        }
    }

    private void UnregisterEventsAndMessenger()
    {
        // Mirrors every messenger registration and client-event subscription made in the
        // constructor. Logout, deletion, system switch and Dispose all call it, so it can run more
        // than once for one window.
        _messenger.Unregister<UserLogOutRequest>(this);
        _messenger.Unregister<OpenTabMessage>(this);
        _messenger.Unregister<OpenPremisesManagerMessage>(this);
        _messenger.Unregister<OpenAdminRolesManagerMessage>(this);
        _messenger.Unregister<OpenProgrammingKeysManagerMessage>(this);
        _messenger.Unregister<OpenAccessPointsManagerMessage>(this);
        _messenger.Unregister<OpenAccessPointsGroupsManagerMessage>(this);
        _messenger.Unregister<OpenUserRolesManagerMessage>(this);
        _messenger.Unregister<OpenBlocklistManagerMessage>(this);
        _messenger.Unregister<OpenPrepareAccessPointsManagerMessage>(this);
        _messenger.Unregister<OpenPrivatePremisesManagerMessage>(this);
        _messenger.Unregister<ShowSnackbarMessage>(this);
        _messenger.Unregister<NetworkErrorMessage>(this);
        _messenger.Unregister<ShowDeleteSydetoIdDialogMessage>(this);
        _messenger.Unregister<LanguageChangedMessage>(this);

        _eventNotifier.TimePacketNotReceived -= OnTimePacketNotReceived;
        _eventNotifier.BlocklistReceived -= OnBlocklistUpdate;
        _eventNotifier.DstReceived -= OnDSTUpdate;
        _eventNotifier.AckPacketReadFromProgrammingKey -= OnAckPacketReadFromProgrammingKey;
        _eventNotifier.AckPacketReadErrorFromProgrammingKey -= OnAckPacketReadErrorFromProgrammingKey;
        _eventNotifier.ErrorSendingAckPacketToServer -= OnErrorSendingAckPacketToServer;
    }

    /// <summary>
    /// Static because it uses no window state; the error dialog is shown directly for the failed
    /// server send.
    /// </summary>
    private static void OnErrorSendingAckPacketToServer(object? sender, IxneZoRestException exception)
    {
        GenericDialogHandler.ShowErrorDialog(exception);
    }

    private void MainView_OnCloseAllTabsEvent(object? sender, EventArgs e)
    {
        if (FindName("MainView") is not TabControl mainTabControl)
        {
            return;
        }

        // Page view models are disposed while the items are still present; clearing happens only
        // after the loop, since changing the collection during foreach would throw.
        foreach (object item in mainTabControl.Items)
        {
            if (item is not TabItem { Content: UserControl content })
            {
                continue;
            }

            if (content.DataContext is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }

        // Closing all tabs also turns the toolbar off, as closing the last tab does in TabClose.
        mainTabControl.Items.Clear();
        _messenger.Send(new DisableToolbarControls());
    }
}
