/*
 * Holds the editing state for one device entry on the device management screen. It builds one
 * sub-page per device kind (two lock pages sharing one view-model type, an online module page and
 * a network module page), keeps one selected, and carries name, premise, blocklist group,
 * placement code and audit setting across when the selection changes. Sub-page events flow into
 * UpdatePageStatus and UpdatePageTitle, which mark the entry changed and broadcast
 * DeviceUpdatedMessage with PageId through the shared messenger. Product codes are filtered from
 * AllProductCodes by the selected device type and checked by ValidateProductCode; while PageState
 * is Initializing, status updates are ignored.
 */
using dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows.Data;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using JaldaTra.Application.Common;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.Controls.Wizard.ListControl;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Devices.Messages;
using dalbeNia.wpf.IxneZo.Security.Sydeto;

namespace dalbeNia.wpf.IxneZo.Devices.Manage;

/// <summary>
/// ViewModel holding the state of a page contained on the Manage <see cref="Device"/> page. 
/// It holds the state of any related device type pages together with data shared between them, 
/// such as the selected lock type, name, premise and description.
/// </summary>
public partial class ManageDevicePageViewModel : ListControlPageViewModelBase, IDisposable, IEquatable<ManageDevicePageViewModel>
{
    /// <summary>
    /// Master premise list used to resolve the selected premise by Id when the selected sub-page
    /// changes.
    /// </summary>
    private readonly List<PremiseSelectionViewModel> _premises;
    private readonly IMessenger _messenger;

    public ManageDevicePageViewModel(Guid id, string? name, Guid? premiseId, ICollection<TagCollection> cylinders, List<PremiseSelectionViewModel> premises,
        List<BlocklistGroupSelectionViewModel> blocklists, List<TimeZoneComboBoxItemViewModel> timeZones,
        ObservableCollection<NetworkModuleSelectionViewModel> networkModules, ITimeZoneCache timeZoneCache,
        IMessenger messenger, ILicenseService licenseService, IDebouncerFactory debouncerFactory)
    {
        // Set first so that events raised while the sub-pages are wired up hit the early return in
        // UpdatePageStatus instead of marking the entry as Updated.
        PageState = IxneZoControlPageState.Initializing;
        PageId = id;
        _premises = premises;
        _messenger = messenger;
        AllProductCodes = cylinders;

        // The S50 and Hybrid pages are separate instances of the same view-model type, told apart
        // only by Type; later lookups match on both the runtime type and Type.
        var s50Page = new S50PageViewModel(debouncerFactory)
        {
            Type = DeviceType.S50
        };
        var hybridPage = new S50PageViewModel(debouncerFactory)
        {
            Type = DeviceType.Hybrid
        };

        var onlineModulePage = new OnlinePageViewModel(timeZoneCache, licenseService, debouncerFactory);
        // Runs before the loop below, which hands the premise list only to the relay lock view
        // models that exist when it runs.
        onlineModulePage.SetRelayLocks(1);
        var networkModulePage = new NetworkPageViewModel(debouncerFactory, messenger);

        AvailableDevicePages = new List<DevicePageViewModel>
        {
            s50Page,
            hybridPage,
            onlineModulePage,
            networkModulePage
        };

        foreach (var page in AvailableDevicePages)
        {
            page.Premises = premises;
            page.AvailableTimeZones = timeZones;
            // Each page gets its own new selection objects built from Id and Name, so pages never
            // share instances; that is why a selection is carried between pages by Id, not by
            // reference.
            page.AllBlocklistsGroups = blocklists.Select(o => new BlocklistGroupSelectionViewModel(o.Id, o.Name)).ToList();
            // The blocklist picker is hidden on every page when no groups are passed in.
            page.IsBlockListGroupSelectionVisible = blocklists.Count != 0;

            if (page is OnlinePageViewModel onlinePageViewModel)
            {
                onlinePageViewModel.AvailableNetworkModules = networkModules;
                foreach (var relayState in onlinePageViewModel.RelayLockViewModels)
                {
                    relayState.Premises = premises;
                }
            }
        }

        // Assigning the selection runs OnSelectedDevicePageViewModelChanged with no previous page,
        // which sets Name and SelectedPremise to null and CollectsAuditTrails to true; the lines
        // below must follow it or the given name and premise would be overwritten.
        SelectedDevicePageViewModel = AvailableDevicePages.First(static page => page is S50PageViewModel { Type: DeviceType.S50 });
        FilterProductCodes(SelectedDevicePageViewModel.Type);
        SelectedDevicePageViewModel.Name = name;
        SelectedDevicePageViewModel.Premises = premises;
        // Finds the premise whose Id matches premiseId, or null when premiseId is null;
        // SingleOrDefault throws if two premises share that Id.
        SelectedDevicePageViewModel.SelectedPremise = premises.SingleOrDefault(premise => premiseId != null && premise.Id == premiseId);

        // The network page is wired to OnNetworkPageStateUpdated instead, so it also raises
        // NetworkModuleChangedMessage; the S50 and Hybrid pages do not subscribe to
        // ValidatePageRequested.
        s50Page.PageStateUpdated += OnPageStateUpdated;
        s50Page.PremiseChanged += OnPremiseChanged;
        s50Page.UpdatePageDescriptionRequested += OnUpdatePageDescriptionRequested;

        hybridPage.PageStateUpdated += OnPageStateUpdated;
        hybridPage.PremiseChanged += OnPremiseChanged;
        hybridPage.UpdatePageDescriptionRequested += OnUpdatePageDescriptionRequested;

        onlineModulePage.PageStateUpdated += OnPageStateUpdated;
        onlineModulePage.PremiseChanged += OnPremiseChanged;
        onlineModulePage.UpdatePageDescriptionRequested += OnUpdatePageDescriptionRequested;
        onlineModulePage.ValidatePageRequested += OnValidatePageRequested;

        networkModulePage.PageStateUpdated += OnNetworkPageStateUpdated;
        networkModulePage.PremiseChanged += OnPremiseChanged;
        networkModulePage.UpdatePageDescriptionRequested += OnUpdatePageDescriptionRequested;
        networkModulePage.ValidatePageRequested += OnValidatePageRequested;
    }

    public bool InUse { get; set; }

    /// <summary>
    /// Referenced by the CustomValidation attribute on _selectedProductCode. A code is required for
    /// every type except S50 and Hybrid, and any non-null selection passes. For example, an
    /// OnlineModule page with no code gets the Required error on SelectedProductCode, while an S50
    /// page with no code passes.
    /// </summary>
    public static ValidationResult? ValidateProductCode(IDataEntity? selectedProductCode, ValidationContext context)
    {
        var switchValue = ((ManageDevicePageViewModel)context.ObjectInstance).SelectedDevicePageViewModel.Type;
        var productCodeIsRequired = true;

        switch (switchValue)
        {
            case DeviceType.S50:
            case DeviceType.Hybrid:
                productCodeIsRequired = false;
                break;
        }

        if (selectedProductCode == null)
        {
            if (productCodeIsRequired)
            {
                return new ValidationResult(CommonStrings.Required, new[] { nameof(SelectedProductCode) });
            }

            return ValidationResult.Success;
        }

        return ValidationResult.Success;
    }

    /// <summary>
    /// Both S50 and Hybrid pages are S50PageViewModel, so for either one the placement code is
    /// stripped from the display label before it becomes the name; SetS50Title does the reverse
    /// when building PageTitle. Other page types take the label unchanged.
    /// </summary>
    public override void UpdatePrimaryLabel(string label)
    {
        switch (SelectedDevicePageViewModel)
        {
            case S50PageViewModel page:
                label = LockNameMapper.ParseNameFromDisplayString(label, page.PlacementCode);
                break;
        }

        SelectedDevicePageViewModel.Name = label;
    }

    /// <summary>
    /// Lock and network module pages give their premise name; the online module page gives no subtitle.
    /// </summary>
    public override string GetDefaultSubtitle() => SelectedDevicePageViewModel.Type switch
    {
        DeviceType.S50 or DeviceType.Hybrid or DeviceType.NetworkModule => SelectedDevicePageViewModel.SelectedPremise?.Name ?? string.Empty, 
        DeviceType.OnlineModule => null,
        _ => throw new ArgumentOutOfRangeException()
    };

    public void Initialize(DeviceInformation device, bool isNew)
    {
        // The Initializing flag on the sub-page is raised for the whole load and cleared only
        // after the sub-page's own Initialize has run.
        SelectedDevicePageViewModel.Initializing = true;
        // Set before GetLockStatusText is called, because that method shows the New label whenever
        // _isNew is true.
        _isNew = isNew;
        InUse = device.InUse;
        PageState = IxneZoControlPageState.Initializing;
        Description = device.PremiseName;
        ShowWarningDescription = false;
        // For NetworkModule, filtering also preselects N500; the next line then replaces the
        // selection with the code whose name matches device.ProductCode ignoring case, or null if
        // none matches.
        FilterProductCodes(SelectedDevicePageViewModel.Type);
        SelectedProductCode = SelectableProductCodes.FirstOrDefault(code => code.Name.Equals(device.ProductCode, StringComparison.InvariantCultureIgnoreCase));

        DisplayDeviceState = device.DisplayDeviceState;
        // Assigned directly as well, because OnDisplayDeviceStateChanged runs only when the state
        // value actually changes and _isNew may have changed since the text was last built.
        LockStatusText = GetLockStatusText(device.DisplayDeviceState);
        IsStatusVisible = true;
        // Captures CollectsAuditTrails as it stands now, before the sub-page loads the device;
        // UpdatePageStatus compares later values against this snapshot.
        CacheSettings();
        SelectedDevicePageViewModel.DeviceStatusText = device.DisplayDeviceState.GetStateText();

        // True as soon as the device is in use or has left the Draft state; for example, a
        // Programmed device that is not in use still counts as started.
        SelectedDevicePageViewModel.HasProgrammingStarted = device.InUse || device.DisplayDeviceState != DisplayDeviceState.Draft;

        SelectedDevicePageViewModel.CanChangeType = isNew;
        SelectedDevicePageViewModel.CanChangeProductCode = isNew;

        // Deletable only when not in use and not Programmed, while the delete command is shown
        // only for new entries that are also deletable.
        IsPageDeletable = device is {InUse: false, DisplayDeviceState: not DisplayDeviceState.Programmed};
        IsDeleteCommandVisible = isNew && IsPageDeletable;

        var isNewOfflineLock = device is
        {
            DisplayDeviceState: DisplayDeviceState.Draft,
            DeviceType: DeviceType.S50 or DeviceType.Hybrid or DeviceType.Maximus
        };

        // An existing Draft S50, Hybrid or Maximus device with no product code loses the online
        // and network module pages, so its type can only be switched among the remaining lock
        // pages.
        if (isNewOfflineLock && !isNew && string.IsNullOrEmpty(device.ProductCode))
        {
            var onlinePageViewModel = AvailableDevicePages.SingleOrDefault(page => page.Type == DeviceType.OnlineModule);
            var networkPageViewModel = AvailableDevicePages.SingleOrDefault(page => page.Type == DeviceType.NetworkModule);

            if (onlinePageViewModel != null)
            {
                AvailableDevicePages.Remove(onlinePageViewModel);
            }

            if (networkPageViewModel != null)
            {
                AvailableDevicePages.Remove(networkPageViewModel);
            }
        }

        SelectedDevicePageViewModel.Initialize(device, isNew);
        SelectedDevicePageViewModel.Initializing = false;
    }

    public void UpdatePageDescription()
    {
        UpdatePageTitle();
    }

    /// <summary>
    /// Existing becomes Updated on the first change. New entries always need a planned state; any
    /// other entry needs one only when CollectsAuditTrails differs from the cached value. For
    /// example, cached true and now false sets PlannedStateNeeded to true.
    /// </summary>
    public void UpdatePageStatus()
    {
        if (PageState == IxneZoControlPageState.Initializing)
        {
            return;
        }

        if (PageState == IxneZoControlPageState.Existing)
        {
            PageState = IxneZoControlPageState.Updated;
        }

        if (PageState == IxneZoControlPageState.New)
        {
            SelectedDevicePageViewModel.PlannedStateNeeded = true;
        }
        else
        {
            SelectedDevicePageViewModel.PlannedStateNeeded = _cachedCollectsAuditTrails != SelectedDevicePageViewModel.CollectsAuditTrails;
        }

        _messenger.Send(new DeviceUpdatedMessage(PageId));
    }
    
    /// <summary>
    /// Detaches handlers from and disposes every page still in AvailableDevicePages, then removes
    /// the handler that the selection-changed callback attached to the selected page.
    /// </summary>
    public void Dispose()
    {
        foreach (var page in AvailableDevicePages)
        {
            page.PageStateUpdated -= OnPageStateUpdated;
            page.PremiseChanged -= OnPremiseChanged;
            page.UpdatePageDescriptionRequested -= OnUpdatePageDescriptionRequested;
            page.ValidatePageRequested -= OnValidatePageRequested;
            page.Dispose();
        }

        SelectedDevicePageViewModel.UpdatePageDescriptionRequested -= OnUpdatePageDescriptionRequested;
    }

    /// <summary>
    /// Value equality over the page id, the selected sub-page and the listed display properties;
    /// product codes are compared by Name only.
    /// </summary>
    public bool Equals(ManageDevicePageViewModel? other)
    {
        if (other is null)
        {
            return false;
        }
        
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        
        return PageId == other.PageId &&
               SelectedDevicePageViewModel.Equals(other.SelectedDevicePageViewModel) &&
               Description == other.Description &&
               SelectedProductCode?.Name == other.SelectedProductCode?.Name &&
               ProductCodeHintText == other.ProductCodeHintText &&
               LockTypeLabel == other.LockTypeLabel &&
               AttachedToPremisesLabel == other.AttachedToPremisesLabel &&
               ApproachDirection == other.ApproachDirection &&
               Icon == other.Icon &&
               IsPageDeletable == other.IsPageDeletable &&
               PageState == other.PageState;
    }

    /// <summary>
    /// Maps the numeric lock state to displayed string.
    /// </summary>
    private string GetLockStatusText(DisplayDeviceState value)
    {
        // For example, "Status: " followed by the state text, or by the New label when the entry
        // is new.
        var prefix = $"{CommonStrings.Status}: ";
        var value1 = _isNew ? SharedStrings.New : value.GetStateText();

        return $"{prefix}{value1}";
    }

    private void CacheSettings()
    {
        _cachedCollectsAuditTrails = SelectedDevicePageViewModel.CollectsAuditTrails;
    }

    /// <summary>
    /// With no product codes loaded, the method returns and leaves the current list and selection
    /// as they are. The network module list is always the single code N500, which is also selected.
    /// Lock types filter by scope tags, and the online module type filters by supported label and
    /// preselects N502 ignoring case, or null if it is not offered. S50 and Hybrid keep the current
    /// selection, and other types change nothing.
    /// </summary>
    private void FilterProductCodes(DeviceType type)
    {
        if (AllProductCodes.Count == 0)
        {
            return;
        }

        switch (type)
        {
            case DeviceType.NetworkModule:
                SelectableProductCodes = new List<SelectableProductCodeViewModel>
                {
                    new() { Name = "N500" }
                };
                SelectedProductCode = SelectableProductCodes.First();
                break;
            case DeviceType.S50:
                // S50 accepts codes tagged C50Type1 or Maximus unless they also carry the Hybrid
                // tag, so a code tagged both Maximus and Hybrid appears only under Hybrid.
                SelectableProductCodes = AllProductCodes
                    .Where(x => (x.ScopeList.Contains("C50Type1") || x.ScopeList.Contains("Maximus")) && !x.ScopeList.Contains("Hybrid"))
                    .Select(x => new SelectableProductCodeViewModel {Name = x.LabelText})
                    .ToList();
                break;
            case DeviceType.Hybrid:
                SelectableProductCodes = AllProductCodes
                    .Where(x => x.ScopeList.Contains("Hybrid"))
                    .Select(x => new SelectableProductCodeViewModel {Name = x.LabelText})
                    .ToList();
                break;
            case DeviceType.OnlineModule:
                SelectableProductCodes = AllProductCodes
                    .Where(x => UserInterfaceConstants.SupportedOnlineModules.Contains(x.LabelText))
                    .Select(x => new SelectableProductCodeViewModel { Name = x.LabelText })
                    .ToList();

                SelectedProductCode = SelectableProductCodes.FirstOrDefault(
                    code => string.Compare(code.Name, "N502", StringComparison.InvariantCultureIgnoreCase) == 0
                );
                break;
        }
    }

    private void OnValidatePageRequested(object? sender, EventArgs e)
    {
        _messenger.Send(new DeviceUpdatedMessage(PageId));
    }

    /// <summary>
    /// Runs the normal status update first, then announces the network module's new name along with
    /// this page's id.
    /// </summary>
    private void OnNetworkPageStateUpdated(object? sender, string deviceName)
    {
        OnPageStateUpdated(sender, deviceName);
        _messenger.Send(new NetworkModuleChangedMessage(PageId, deviceName));
    }

    private void OnUpdatePageDescriptionRequested(object? sender, EventArgs e)
    {
        UpdatePageDescription();
    }

    /// <summary>
    /// The description follows the premise name of whichever sub-page raised the change.
    /// </summary>
    private void OnPremiseChanged(object? sender, PremiseSelectionViewModel premiseSelectionViewModel)
    {
        Description = premiseSelectionViewModel.Name;
    }

    /// <summary>
    /// The title passed with the event is not used; the status is recomputed from this view model's
    /// own state.
    /// </summary>
    private void OnPageStateUpdated(object? sender, string pageTitle)
    {
        UpdatePageStatus();
    }

    /// <summary>
    /// The generated IconSelectCommand stores the icon path passed as its parameter.
    /// </summary>
    [RelayCommand]
    private void IconSelect(string iconPath)
    {
        Icon = iconPath;
    }

    private void UpdatePageTitle()
    {
        var currentPage = SelectedDevicePageViewModel;

        // Dispatches on the runtime type of the selected page; DeviceUpdatedMessage is sent
        // afterwards even if no case matched.
        switch (currentPage)
        {
            case NetworkPageViewModel networkPageViewModel:
                SetNetworkModuleTitle(networkPageViewModel);
                break;
            case OnlinePageViewModel onlinePageViewModel:
                SetOnlineModuleTitle(onlinePageViewModel);
                break;
            case S50PageViewModel s50PageViewModel:
                SetS50Title(s50PageViewModel);
                break;
        }

        _messenger.Send(new DeviceUpdatedMessage(PageId));
    }

    private void SetNetworkModuleTitle(NetworkPageViewModel networkPageViewModel)
    {
        var networkModuleName = networkPageViewModel.Name;

        // A null or empty name shows the new-device title and hides the status line.
        if (networkModuleName == null || networkModuleName.Length <= 0)
        {
            PageTitle = DevicesStrings.NewDevice;
            IsStatusVisible = false;
            return;
        }

        IsStatusVisible = true;
        PageTitle = networkPageViewModel.Name;
    }

    private void SetOnlineModuleTitle(OnlinePageViewModel onlinePageViewModel)
    {
        if (onlinePageViewModel.Name is {Length: > 0})
        {
            PageTitle = onlinePageViewModel.Name;
            IsStatusVisible = true;
            return;
        }

        // When the title already reads as a new device, only the status line is hidden and the
        // title is left as it is.
        if (PageTitle == DevicesStrings.NewDevice)
        {
            IsStatusVisible = false;
            return;
        }

        PageTitle = DevicesStrings.NewDevice;
        IsStatusVisible = false;
    }

    private void SetS50Title(S50PageViewModel s50PageViewModel)
    {
        var s50Name = s50PageViewModel.Name;

        // A string's default is null, so this check accepts any non-empty name; the title then
        // combines the placement code and the name through LockNameMapper.
        if (s50Name != default && s50Name != null && s50Name.Length > 0)
        {
            PageTitle = LockNameMapper.MapPlacementCodeAndNameToString(s50PageViewModel.PlacementCode, s50PageViewModel.Name);
            IsStatusVisible = true;
            return;
        }

        PageTitle = DevicesStrings.NewDevice;
        IsStatusVisible = false;
    }

    private OnlinePageViewModel SelectOnlinePage()
    {
        // Single throws if the online page has been removed from AvailableDevicePages or appears
        // more than once.
        var onlinePage = (OnlinePageViewModel)AvailableDevicePages.Single(page => page is OnlinePageViewModel);

        // When the linked-module picker is shown, the link is cleared if it is missing or no
        // longer among the available network modules; for example, a link to a module removed from
        // the list becomes null.
        if (onlinePage.IsLinkedNetworkModuleVisible &&
            (onlinePage.LinkedNetworkModule == null ||
             !onlinePage.AvailableNetworkModules.Contains(onlinePage.LinkedNetworkModule)))
        {
            onlinePage.LinkedNetworkModule = null;
        }

        return onlinePage;
    }

    private DevicePageViewModel SelectN500Page()
    {
        var networkPageViewModel = AvailableDevicePages.First(static page => page is NetworkPageViewModel);
        // Sent each time the network type is chosen; the selection-changed callback sends
        // NetworkModuleRemovedMessage when the network page is left.
        _messenger.Send(new NetworkModuleAddedMessage(PageId));

        return networkPageViewModel;
    }

    private void UpdateProductCodeHintText(DeviceType deviceType)
    {
        // An asterisk marks the field as required for every type other than S50 and Hybrid; for
        // example, OnlineModule yields the product code label followed by " *".
        var productCodeIsOptional = deviceType is DeviceType.S50 or DeviceType.Hybrid;

        ProductCodeHintText = productCodeIsOptional ? DevicesStrings.ProductCode : $"{DevicesStrings.ProductCode} *";
    }

    /// <summary>
    /// Required types show Required only while no code is chosen. Optional lock types show
    /// RequiredWhenProgrammed while empty and CannotBeChangedAfterProgramming once a code is set.
    /// </summary>
    private void UpdateProductCodeHelperText(DeviceType deviceType)
    {
        var productCodeIsOptional = deviceType is DeviceType.S50 or DeviceType.Hybrid;

        if (!productCodeIsOptional)
        {
            ProductCodeHelperText = string.IsNullOrEmpty(SelectedProductCode?.Name)
                ? CommonStrings.Required
                : string.Empty;
            return;
        }

        ProductCodeHelperText = string.IsNullOrEmpty(SelectedProductCode?.Name)
            ? DevicesStrings.RequiredWhenProgrammed
            : DevicesStrings.CannotBeChangedAfterProgramming;
    }

    [ObservableProperty]
    [property: SkipValidation]
    private ICollection<DevicePageViewModel> _availableDevicePages;

    /// <summary>
    /// Changing the selected page also raises a change for SelectedProductCode, so bindings re-read
    /// it after the switch.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(SelectedProductCode))]
    private DevicePageViewModel _selectedDevicePageViewModel;

    /// <summary>
    /// Runs after every assignment, including the first one in the constructor, where oldValue is
    /// null. Leaving the network page sends NetworkModuleRemovedMessage and detaches its
    /// description handler. The new value is then mapped to this view model's own page of the same
    /// kind, shared fields are copied from the old page, and the product code list, hint and helper
    /// text are refreshed for the new type.
    /// </summary>
    partial void OnSelectedDevicePageViewModelChanged(DevicePageViewModel? oldValue, DevicePageViewModel newValue)
    {
        if (oldValue?.Type == DeviceType.NetworkModule)
        {
            _messenger.Send(new NetworkModuleRemovedMessage(PageId));
            oldValue.UpdatePageDescriptionRequested -= OnUpdatePageDescriptionRequested;
        }

        newValue.UpdatePageDescriptionRequested += OnUpdatePageDescriptionRequested;

        DevicePageViewModel page;

        switch (newValue.Type)
        {
            case DeviceType.NetworkModule:
                page = SelectN500Page();
                break;
            case DeviceType.S50:
                page = AvailableDevicePages.First(static page => page is S50PageViewModel {Type: DeviceType.S50});
                break;
            case DeviceType.Hybrid:
                page = AvailableDevicePages.First(static page => page is S50PageViewModel {Type: DeviceType.Hybrid});
                break;
            case DeviceType.OnlineModule:
                page = SelectOnlinePage();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        // When page is the instance already selected, this assignment leaves the value unchanged.
        SelectedDevicePageViewModel = page;

        // The placement code survives only a switch between two lock pages, for example S50 to
        // Hybrid.
        if (SelectedDevicePageViewModel is S50PageViewModel s50Page && oldValue is S50PageViewModel oldPage)
        {
            s50Page.PlacementCode = oldPage.PlacementCode;
        }

        // With no previous page, audit trail collection defaults to on.
        SelectedDevicePageViewModel.CollectsAuditTrails = oldValue?.CollectsAuditTrails ?? true;
        SelectedDevicePageViewModel.Name = oldValue?.Name;
        // Matched by Id because each page holds its own blocklist group instances; no match, or no
        // previous selection, leaves the group null.
        SelectedDevicePageViewModel.SelectedBlocklistGroup = SelectedDevicePageViewModel.AllBlocklistsGroups.FirstOrDefault(b => b.Id.Equals(oldValue?.SelectedBlocklistGroup?.Id));
        SelectedDevicePageViewModel.SelectedPremise = _premises.FirstOrDefault(p => p.Id.Equals(oldValue?.SelectedPremise?.Id));
        FilterProductCodes(newValue.Type);
        UpdateProductCodeHintText(newValue.Type);
        UpdateProductCodeHelperText(newValue.Type);
    }

    [ObservableProperty]
    private string _productCodeHelperText;

    [ObservableProperty] 
    private string _productCodeHintText = DevicesStrings.ProductCode;

    [ObservableProperty]
    private string _lockTypeLabel = SharedStrings.Type;

    [ObservableProperty]
    private string _attachedToPremisesLabel = DevicesStrings.AttachedToPremises;

    [ObservableProperty]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    private string? _approachDirection;
    
    [ObservableProperty]
    private string? _icon = string.Empty;
    
    [ObservableProperty]
    private bool _isAutosuggestionBoxOpen;
    
    [ObservableProperty]
    private bool _isPageDeletable = true;

    [ObservableProperty] 
    private IEnumerable<SelectableProductCodeViewModel> _selectableProductCodes = [];
    
    [ObservableProperty]
    private ICollectionView? _selectableProductCodesCollectionView;
    
    /// <summary>
    /// Each new list gets the WPF default collection view, which the view binds to through
    /// SelectableProductCodesCollectionView.
    /// </summary>
    partial void OnSelectableProductCodesChanged(IEnumerable<SelectableProductCodeViewModel> value)
    {
        SelectableProductCodesCollectionView = CollectionViewSource.GetDefaultView(value);
    }

    /// <summary>
    /// Validated with ValidateProductCode on each set, and errors are reported through the data
    /// error notification support.
    /// </summary>
    [ObservableProperty, NotifyDataErrorInfo]
    [CustomValidation(typeof(ManageDevicePageViewModel), nameof(ValidateProductCode))]
    private SelectableProductCodeViewModel? _selectedProductCode;

    /// <summary>
    /// For New entries a code change refreshes the title, which also sends DeviceUpdatedMessage.
    /// For Existing entries on the online page, the code is passed to the page and the state
    /// becomes Updated directly, without going through UpdatePageStatus. In any other state only
    /// the helper text changes.
    /// </summary>
    partial void OnSelectedProductCodeChanged(SelectableProductCodeViewModel? value)
    {
        UpdateProductCodeHelperText(SelectedDevicePageViewModel.Type);
        
        switch (PageState)
        {
            case IxneZoControlPageState.New:
                UpdatePageDescription();
                break;
            case IxneZoControlPageState.Existing:
                
                if (SelectedDevicePageViewModel is OnlinePageViewModel onlinePageViewModel)
                {
                    onlinePageViewModel.ProductCodeChanged(value?.Name);
                    PageState = IxneZoControlPageState.Updated;
                }
                break;
        }
    }

    [ObservableProperty]
    private ICollection<TagCollection> _allProductCodes = new List<TagCollection>();
    
    [ObservableProperty]
    private bool _isStatusVisible;

    /// <summary>
    /// Snapshot written by CacheSettings during Initialize and read by UpdatePageStatus.
    /// </summary>
    private bool _cachedCollectsAuditTrails;

    [ObservableProperty]
    private DisplayDeviceState _displayDeviceState;

    /// <summary>
    /// Keeps the status text in step with the state, using the _isNew value at the time of the
    /// change.
    /// </summary>
    partial void OnDisplayDeviceStateChanged(DisplayDeviceState value)
    {
        LockStatusText = GetLockStatusText(value);
    }

    [ObservableProperty]
    private string _lockStatusText = DevicesStrings.LockStatusNewHeader;

    /// <summary>
    /// Set by Initialize and used only to choose the New label in the status text.
    /// </summary>
    private bool _isNew;
}
