/*
 * Backs the front page tab by exposing localized labels, current-user and customer-system details,
 * the default time zone and banner visibility as observable properties for the view to bind to.
 * The constructor reads the remembered banner dismissal and the driver state, subscribes to the
 * driver-detected message, fills the labels and builds the setup child view model. Refresh starts
 * the user, profile, child and optional time-zone loads together, waits for all, then copies the
 * results into properties. UpdateLocalization re-reads every label, and Dispose unregisters the
 * message and disposes the current child.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.Messages;
using CommunityToolkit.Mvvm.Messaging;
using JaldaTra.Application.Premises;
using JaldaTra.Application.Locks;
using JaldaTra.Application.OnlineDevices;
using JaldaTra.Application.Users;
using JaldaTra.Application.Licenses;
using JaldaTra.Application.Devices;
using dalbeNia.wpf.Common;


namespace dalbeNia.wpf.IxneZo.FrontPage;

public partial class FrontPageViewModel : ManagerViewPageViewModelBase
{
    /// <summary>
    /// Stays null until the first Refresh finishes, which is why UpdateLocalization and Dispose
    /// reach it through null-conditional calls.
    /// </summary>
    [ObservableProperty]
    private FrontPageCustomerSystemSetupViewModel _currentCustomerSystemViewModel;
    [ObservableProperty]
    private FrontPageCustomerSystemSetupViewModel _customerSystemSetupViewModel;
    [ObservableProperty]
    private FrontPageCustomerSystemViewModel _customerSystemViewModel;
    /// <summary>
    /// Holds either the name read in Refresh, the not-available text, or the id returned by the
    /// change dialog.
    /// </summary>
    [ObservableProperty]
    private string _defaultTimeZone;
    [ObservableProperty]
    private string _mainUserText;
    [ObservableProperty]
    private string _identifier;
    /// <summary>
    /// Becomes true only when Refresh finds a time zone already set; nothing here sets it back to
    /// false.
    /// </summary>
    [ObservableProperty]
    private bool _changeDefaultTimeZoneButtonVisible;
    [ObservableProperty]
    private CustomerSystem _customerSystem;
    [ObservableProperty]
    private string _currentUser = string.Empty;
    [ObservableProperty]
    private string _customerSystemAddress = string.Empty;
    [ObservableProperty]
    private string _customerSystemInfo = string.Empty;
    /// <summary>
    /// Shows "-" until Refresh supplies a non-empty name.
    /// </summary>
    [ObservableProperty]
    private string _customerSystemName = "-";
    [ObservableProperty]
    private string _primaryUser = string.Empty;
    /// <summary>
    /// Filled only when the current user is a main user; its count picks the singular or plural
    /// heading.
    /// </summary>
    [ObservableProperty]
    private List<string> _mainUsers = [];
    [ObservableProperty]
    private bool _isLoadingIndicatorVisible;
    [ObservableProperty]
    private bool _isTipBannerVisible;
    /// <summary>
    /// Set from the driver check at construction and cleared once the driver-detected message
    /// arrives.
    /// </summary>
    [ObservableProperty]
    private bool _isProgrammingKeyDriverMissing;
    [ObservableProperty]
    private string _frontPageNameText;
    [ObservableProperty]
    private string _loadingText;
    [ObservableProperty]
    private string _welcomeText;
    [ObservableProperty]
    private string _dismissText;
    [ObservableProperty]
    private string _tipInformationBannerText;
    [ObservableProperty]
    private string _showInstructionsText;
    [ObservableProperty]
    private string _programmingKeyDriversNotInstalledText;
    [ObservableProperty]
    private string _nameText;
    [ObservableProperty]
    private string _identifierText;
    [ObservableProperty]
    private string _expiryDateText;
    [ObservableProperty]
    private string _typeText;
    [ObservableProperty]
    private string _defaultTimeZoneText;
    [ObservableProperty]
    private string _changeText;

    private readonly ITimeZoneProvider _timeZonesHelper;
    private readonly IMessageService _messageService;
    private readonly IRememberMeStore _rememberMeService;
    private readonly IDriverHelper _driverHelper;
    private readonly IHistoryService _licenseQueries;
    private readonly IUserRepository _userQueries;

    public FrontPageViewModel(
        IPremiseQueries premiseQueries,
        ILockRepository lockQueries,
        ILockGroupService lockGroupQueries,
        INetworkModuleService onlineDeviceQueries,
        ILockQueryService deviceQueries,
        IPermissionChecker authorizationProvider,
        ITimeZoneProvider timeZonesHelper,
        IBlocklistQueries blocklistsQueries,
        IProgrammingKeyQuery programmingKeyQueries,
        IHistoryService licenseQueries,
        IUserRepository userQueries,
        IMessageService messageService,
        IRememberMeStore rememberMeService,
        IDriverHelper driverHelper,
        IMessenger messenger,
        ILocalizationService localizationService
        ) : base(messenger, localizationService, Constants.FrontPageTabId)
    {
        _timeZonesHelper = timeZonesHelper;
        _licenseQueries = licenseQueries;
        _userQueries = userQueries;
        _messageService = messageService;
        _rememberMeService = rememberMeService;
        _driverHelper = driverHelper;

        // The banner shows unless the stored remember-me record says it was dismissed;
        // DismissTipBanner writes that flag.
        IsTipBannerVisible = !_rememberMeService.LoadRememberMe().HasDismissedHelpBanner;
        IsProgrammingKeyDriverMissing = !_driverHelper.IsMiniLinkProgrammingKeyDriverInstalled();

        // Registered with this instance as recipient; Dispose unregisters the same message type so
        // the messenger stops calling this object.
        Messenger.Register<ProgrammingKeyDriversDetectedMessage>(this, (_, _) => OnProgrammingKeyDriversDetected());

        FrontPageNameText = FrontPageStrings.FrontPage_Name;
        LoadingText = SharedStrings.Loading;
        WelcomeText = FrontPageStrings.FrontPage_Welcome;
        DismissText = SharedStrings.Dismiss;
        TipInformationBannerText = FrontPageStrings.TipInformationBannerText;
        ShowInstructionsText = SharedStrings.ShowInstructions;
        ProgrammingKeyDriversNotInstalledText = FrontPageStrings.ProgrammingKeyDriversNotInstalledInformationBannerText;
        NameText = SharedStrings.Name;
        IdentifierText = FrontPageStrings.FrontPageSideBarIdentifier;
        ExpiryDateText = FrontPageStrings.FrontPageSideBarExpiryDate;
        TypeText = SharedStrings.Type;
        DefaultTimeZoneText = FrontPageStrings.FrontPageSideBarDefaultTimeZone;
        ChangeText = SharedStrings.Change;
        
        CustomerSystemViewModel = new();
        CustomerSystemSetupViewModel = new(premiseQueries, lockQueries, lockGroupQueries,
            onlineDeviceQueries, programmingKeyQueries, deviceQueries,
            authorizationProvider, blocklistsQueries, Messenger, localizationService);
    }
        
    /// <summary>
    /// Static because it only awaits the shared dialog handler on the main dialog host and returns
    /// the chosen time zone id.
    /// </summary>
    private static async Task<string> SelectNewTimeZone()
    {
        return await GenericDialogHandler.ShowChangeDefaultTimeZoneDialog(UserInterfaceConstants.MainDialog);
    }

    /// <summary>
    /// Computed on read rather than stored: a missing customer system or expiration date gives "-",
    /// otherwise the date is shown in the current culture's short date format.
    /// </summary>
    public string CustomerSystemExpirationDate
    {
        get
        {
            var date = CustomerSystem?.ExpirationDate;
            if (date == null)
                return "-";

            var formattedDate = date.Value.ToShortDateString();
            return formattedDate ?? string.Empty;
        }
    }

    
    /// <summary>
    /// The generated command is ChangeDefaultTimeZoneCommand; the store is updated before
    /// DefaultTimeZone, so when SetTimeZone throws an IxneZoRestException the displayed zone keeps
    /// its old value and only an error message appears.
    /// </summary>
    [RelayCommand]
    private async Task ChangeDefaultTimeZoneAsync()
    {
        try
        {
            var defaultTimeZoneId = await SelectNewTimeZone();
            await _timeZonesHelper.SetTimeZone(defaultTimeZoneId);
            DefaultTimeZone = defaultTimeZoneId;
        }
        catch (IxneZoRestException ixneZoRestException)
        {
            _messageService.ShowError(ixneZoRestException.Message, ixneZoRestException.StackTrace ?? string.Empty);
        }
    }

    public override async Task Refresh()
    {
        IsLoadingIndicatorVisible = true;

        var timezonesTask = _userQueries.GetCurrentUser();
        var licenseTask = _licenseQueries.GetUserProfile();
        var currentCustomerSystemTask = CustomerSystemSetupViewModel.Refresh();
        // Left null when no time zone is set, so no time-zone request is made at all.
        Task<string>? timeZoneTask = null;
        if (_timeZonesHelper.IsTimeZoneSet())
            timeZoneTask = _timeZonesHelper.GetDefaultTimeZoneName();
        // Task.WhenAll rejects a null element, so Task.CompletedTask stands in for the skipped
        // time-zone request; the awaits below only read already finished results.
        await Task.WhenAll(timezonesTask, licenseTask, currentCustomerSystemTask, timeZoneTask ?? Task.CompletedTask);

        var currentUser = await timezonesTask;
        if (currentUser.IsMainUser)
        {
            // Runs after the parallel batch because it depends on knowing the user is a main user.
            var mainUserNames = await _userQueries.GetAllUserNames();
            MainUsers = mainUserNames;
        }
        else
            MainUsers = [];

        // Example: one name gives the singular main-user label, while zero or two names both give
        // the plural label.
        MainUserText = MainUsers.Count == 1 ? CommonStrings.MainUser : FrontPageStrings.FrontPage_PrimaryUserPlural;

        var licenseInformation = await licenseTask;
        CustomerSystem = licenseInformation.CustomerSystem;

        // The change button appears whenever a zone is set, even if reading its name failed and
        // the not-available text is shown instead.
        if (timeZoneTask != null)
        {
            try
            {
                DefaultTimeZone = await timeZoneTask;
            }
            catch (IxneZoRestException)
            {
                DefaultTimeZone = FrontPageStrings.FrontPageSideBarDefaultTimeZoneNotAvailable;
            }

            ChangeDefaultTimeZoneButtonVisible = true;
        }

        // A null or empty name falls back to "-", matching the field's initial value.
        CustomerSystemName = !string.IsNullOrEmpty(licenseInformation.CustomerSystem.Name) ? licenseInformation.CustomerSystem.Name : "-";
        CurrentUser = currentUser.FullName;
        // Assigned last so the view switches to the setup model only after its Refresh has
        // completed.
        CurrentCustomerSystemViewModel = CustomerSystemSetupViewModel;

        IsLoadingIndicatorVisible = false;
    }
        
    /// <summary>
    /// Repeats the constructor's label assignments, then recomputes MainUserText because it depends
    /// on both the user count and the current language.
    /// </summary>
    public override void UpdateLocalization()
    {
        FrontPageNameText = FrontPageStrings.FrontPage_Name;
        LoadingText = SharedStrings.Loading;
        WelcomeText = FrontPageStrings.FrontPage_Welcome;
        DismissText = SharedStrings.Dismiss;
        TipInformationBannerText = FrontPageStrings.TipInformationBannerText;
        ShowInstructionsText = SharedStrings.ShowInstructions;
        ProgrammingKeyDriversNotInstalledText = FrontPageStrings.ProgrammingKeyDriversNotInstalledInformationBannerText;
        NameText = SharedStrings.Name;
        IdentifierText = FrontPageStrings.FrontPageSideBarIdentifier;
        ExpiryDateText = FrontPageStrings.FrontPageSideBarExpiryDate;
        TypeText = SharedStrings.Type;
        DefaultTimeZoneText = FrontPageStrings.FrontPageSideBarDefaultTimeZone;
        ChangeText = SharedStrings.Change;

        MainUserText = MainUsers.Count == 1 ? CommonStrings.MainUser : FrontPageStrings.FrontPage_PrimaryUserPlural;
        // The child is updated before the base class, and is skipped while no Refresh has assigned
        // it yet.
        CurrentCustomerSystemViewModel?.UpdateLocalization();
        base.UpdateLocalization();
    }

    /// <summary>
    /// Managed cleanup runs only when disposing is true; the base call happens in both cases.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            Messenger.Unregister<ProgrammingKeyDriversDetectedMessage>(this);

            CurrentCustomerSystemViewModel?.Dispose();
        }

        base.Dispose(disposing);
    }

    private void OnProgrammingKeyDriversDetected()
    {
        // Pairs the driver first, then hides the missing-driver banner.
        _driverHelper.PairMiniLinkProgrammingKeyDriver();
        IsProgrammingKeyDriverMissing = false;
    }

    [RelayCommand]
    private void DismissTipBanner()
    {
        // Hides the banner at once, then loads, changes and saves the whole remember-me record so
        // its other stored values are written back unchanged.
        IsTipBannerVisible = false;
        var strategy = _rememberMeService.LoadRememberMe();
        strategy.HasDismissedHelpBanner = true;
        _rememberMeService.SaveRememberMe(strategy);
    }
        
    [RelayCommand]
    private void ShowProgrammingKeyDriverInstructions()
    {
        // Opens the programming key driver installation page held in the UI constants.
        WebHelper.OpenUrl(UserInterfaceConstants.ProgrammingKeyDriverInstallation);
    }
}
