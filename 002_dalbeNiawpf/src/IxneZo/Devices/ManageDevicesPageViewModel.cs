/*
 * Backs a wizard list page in which each device is one ManageDevicePageViewModel page, with
 * page-wide observable state for the premise filter, information banner, snackbar, node viewer and
 * done text. The constructor only stores the injected services and builds the snackbar controller
 * and a time zone cache over AllPages; it loads no data. Validation walks the list pages and hands
 * each one to a per-device check, which also consults the type-specific view model selected inside
 * that page. It then writes the result back into each page's description. Dispose detaches the
 * list events and messenger registrations held by this instance.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using JaldaTra.Application.Blocklists;
using JaldaTra.Application.Premises;
using JaldaTra.Presentation;
using JaldaTra.Presentation.NodeEditor;
using JaldaTra.Shared;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Devices.Manage;
using dalbeNia.wpf.IxneZo.Devices.Messages;
using dalbeNia.wpf.IxneZo.Security.Sydeto;

namespace dalbeNia.wpf.IxneZo.Devices;

/// <summary>
///     Contains the view model for the manage devices page.
///     Information is presented in groups, with each device being a page inside the list.
///     Contains logic for initializing and saving.
/// </summary>
public partial class ManageDevicesPageViewModel : WizardListPageBase<ManageDevicePageViewModel, DeviceInformation>, IDisposable
{
    /// <summary>
    /// Generated once when the type initialises, so it differs between runs and is not taken from
    /// any stored device id.
    /// </summary>
    private static readonly Guid SelectAllId = Guid.NewGuid();
    private readonly IPremiseQueries _premiseQueries;
    private readonly IBlocklistQueries _blocklistQueries;
    private readonly ILicenseService _licenseService;
    private readonly IDebouncerFactory _debouncerFactory;
    private readonly ILockRepository _lockQueries;
    private readonly ILockQueryService _deviceQueries;
    private readonly INetworkModuleService _onlineDeviceQueries;
    private readonly ILockDisplayService _onlineModuleQueries;
    private readonly IMessenger _messenger;
    private readonly List<Guid> _fullyLoadedDevices = [];
    private readonly ITimeZoneCache _timeZoneCache;

    private List<LockDescriptor> _deviceHeaders = [];
    private ICollection<TagCollection> _cylinders = [];

    /// <summary>
    ///     Contains time zones sorted on country name
    /// </summary>
    private List<TimeZoneComboBoxItemViewModel> _selectableTimeZones = [];

    private List<PremiseSnapshot> _premises = [];
    private List<BlocklistGroup> _blocklists = [];

    [ObservableProperty] private SnackbarController _snackbarController;
    private bool _isDisposed;

    [ObservableProperty] private NodeViewerViewModel _nodeViewerViewModel = new();
    private bool _isInitialized;

    [ObservableProperty] private string _doneText;

    [ObservableProperty] private bool _showWarningDoneText;


    /// <summary>
    /// Description shown above premises.
    /// </summary>
    [ObservableProperty] private string _pageDescription = DevicesStrings.ManageLocksPage_Description;

    [ObservableProperty] private bool _isPremisesFilterEnabled;

    [ObservableProperty] private ManageDevicesPageState _state;

    /// <summary>
    /// Premises that are selectable in the filter, in alphabetical order.
    /// </summary>
    [ObservableProperty] private ICollectionView _selectablePremisesInFilterCollectionView;

    /// <summary>
    /// All premises that are selectable in the filter.
    /// </summary>
    [ObservableProperty] private IList<PremiseSelectionViewModel> _allPremisesInFilterList = [];

    [ObservableProperty] private string _informationBannerText;
    [ObservableProperty] private bool _isInformationBannerVisible;
    [ObservableProperty] private int _readOnlyAccessPointCount;
    [ObservableProperty] private PremiseSelectionViewModel? _currentPremise;

    public event EventHandler? ManageDevicesStateChanged;

    public ManageDevicesPageViewModel(
        IPremiseQueries premiseQueries,
        IBlocklistQueries blocklistQueries,
        ILockRepository lockQueries,
        ILockQueryService deviceQueries,
        INetworkModuleService onlineDeviceQueries,
        ILockDisplayService onlineModuleQueries,
        IMessenger messenger,
        ILicenseService licenseService,
        IDebouncerFactory debouncerFactory,
        IDispatcherHelper dispatcherHelper) : base(SharedStrings.Devices, false)
    {
        _snackbarController = new SnackbarController(dispatcherHelper);

        _premiseQueries = premiseQueries;
        _lockQueries = lockQueries;
        _deviceQueries = deviceQueries;
        _onlineDeviceQueries = onlineDeviceQueries;
        _onlineModuleQueries = onlineModuleQueries;
        _blocklistQueries = blocklistQueries;
        _messenger = messenger;
        _timeZoneCache = new TimeZoneCache(onlineDeviceQueries, AllPages);

        _licenseService = licenseService;
        _debouncerFactory = debouncerFactory;
        UserGuide = UserInterfaceConstants.DevicesWizardUserGuide;
    }

    /// <summary>
    /// Validates one device page in stages: first the page itself, then the selected device view
    /// model when it is an online, S50 or network view model. Each check runs on its own and the
    /// results are only ANDed at the end, so every applicable part gets a chance to highlight its
    /// errors. For example, a page that fails its own check but holds an online view model still
    /// validates that online model.
    /// </summary>
    private static bool AreDeviceSettingsValid(ManageDevicePageViewModel manageDevicePageViewModel,
        bool highlightErrors, bool preserveExistingErrors = false)
    {
        var validFromDevicePageVM = manageDevicePageViewModel.ValidateAll(highlightErrors, preserveExistingErrors);
        var validFromS50VM = true;
        var validFromOnlineVM = true;
        var validFromNetworkVM = true;
        var validateRfid = true;
        var onlineDeviceVM = manageDevicePageViewModel.SelectedDevicePageViewModel as OnlinePageViewModel;
        if (onlineDeviceVM != null)
        {
            validFromOnlineVM = onlineDeviceVM.ValidateAll(highlightErrors, preserveExistingErrors);
            using var relayLockViewModels = onlineDeviceVM.RelayLockViewModels.GetEnumerator();
            // The loop stops at the first relay lock that fails, so later relay locks are not
            // validated and their errors are not highlighted in that pass. With no relay locks,
            // validateRfid stays true.
            while (validateRfid && relayLockViewModels.MoveNext())
            {
                var relayLockViewModel = relayLockViewModels.Current;
                validateRfid = relayLockViewModel.ValidateAll(highlightErrors, preserveExistingErrors);
            }
        }

        var s50DeviceVM = manageDevicePageViewModel.SelectedDevicePageViewModel as S50PageViewModel;
        if (s50DeviceVM != null)
        {
            validFromS50VM = s50DeviceVM.ValidateAll(highlightErrors, preserveExistingErrors);
        }

        var networkDeviceVM = manageDevicePageViewModel.SelectedDevicePageViewModel as NetworkPageViewModel;
        if (networkDeviceVM != null)
        {
            validFromNetworkVM = networkDeviceVM.ValidateAll(highlightErrors, preserveExistingErrors);
        }

        return validFromDevicePageVM && validFromOnlineVM && validFromS50VM && validFromNetworkVM && validateRfid;
    }

    public override string GetSingularName()
    {
        return SharedStrings.Device;
    }

    public override string GetPluralName()
    {
        return SharedStrings.Devices;
    }

    /// <summary>
    /// Only pages in the New, Modified or Unchanged state are checked; pages in any other state are
    /// skipped and keep their description. With no such pages the method returns true.
    /// </summary>
    public override bool ValidateAll(bool highlightErrors = false, bool preserveExistingErrors = false)
    {
        var isEveryDeviceValid = false;

        foreach (var manageDeviceViewModel in Pages.Where(x =>
                     x.PageState is IxneZoControlPageState.New
                         or IxneZoControlPageState.Modified
                         or IxneZoControlPageState.Unchanged))
        {
            var isDevicePageVmValid = AreDeviceSettingsValid(manageDeviceViewModel, highlightErrors,
                preserveExistingErrors
            );

            // A valid page shows its selected premise name, or an empty string when no premise is
            // selected. An invalid page shows the missing-information text, and the next lines set
            // its warning flag.
            manageDeviceViewModel.Description = isDevicePageVmValid
                ? manageDeviceViewModel.SelectedDevicePageViewModel.SelectedPremise?.Name ?? string.Empty
                : SharedStrings.InformationMissing;

            // The flag turns true once any checked page fails and then stays true, because later
            // valid pages leave it unchanged. For pages that are valid, invalid, valid, the flag
            // goes false, true, true and the method returns false. Every page is still visited, so
            // each one gets its description updated.
            isEveryDeviceValid = !isDevicePageVmValid || isEveryDeviceValid;
            manageDeviceViewModel.ShowWarningDescription = !isDevicePageVmValid;
        }

        // Raised once after the loop rather than per page, so listeners see all descriptions
        // already updated.
        OnPagesDescriptionChanged();
        return !isEveryDeviceValid;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The flag is set before disposing is checked, so any second call returns at once. When
    /// disposing is false, nothing else is released.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;

        if (!disposing)
        {
            return;
        }

        // Removes the handlers for duplicate, delete, add, list initialisation and selection
        // changes, so the base class events stop calling into a disposed instance.
        PageDuplicated -= OnPageDuplicated;
        PageDeleted -= OnPageDeleted;
        PageAdded -= OnPageAdded;
        ListInitialized -= OnListInitialized;
        SelectedPageChanged -= OnSelectedPageChanged;

        // Unregisters this recipient from the three network module messages and the device update
        // message; without this the messenger could keep delivering them after disposal.
        _messenger.Unregister<NetworkModuleChangedMessage>(this);
        _messenger.Unregister<NetworkModuleRemovedMessage>(this);
        _messenger.Unregister<NetworkModuleAddedMessage>(this);
        _messenger.Unregister<DeviceUpdatedMessage>(this);
    }
}
