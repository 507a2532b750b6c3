/*
 * A device editing page's form state: name, premise, blocklist group, time zone and lock options,
 * each held as an observable property with helper text and validation. Each property change hook
 * updates its helper text and raises PageStateUpdated, and some also raise
 * UpdatePageDescriptionRequested. All of these events stay silent while Initializing is true, so a
 * subclass can fill fields in Initialize without notifying listeners. Choosing a premise copies
 * its time zone into the selection until programming has started. Choosing the add-new time zone
 * entry opens a dialog whose result is merged into AvailableTimeZones through
 * SetTimeZoneAsSelected.
 */
using dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using dalbeNia.wpf.IxneZo.Devices.Mappers;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows.Data;
using UserInterfaceConstants = JaldaTra.Presentation.UserInterfaceConstants;

namespace dalbeNia.wpf.IxneZo.Devices.Manage;

public abstract partial class DevicePageViewModel : ObservableValidatorBase, IEquatable<DevicePageViewModel>, IDisposable
{
    private readonly string _languageName = UserInterfaceConstants.LanguageName;
    /// <summary>
    /// Kept protected so subclasses can create their own debouncers from the same factory.
    /// </summary>
    protected readonly IDebouncerFactory DebouncerFactory;
    /// <summary>
    /// Created once in the constructor and released in Dispose(true); it delays page description
    /// requests while the name is being typed.
    /// </summary>
    private readonly IDebouncer _pageDescriptionDebouncer;
    /// <summary>
    /// While true, every Invoke...Event helper returns without raising its event, unless the caller
    /// explicitly overrides this.
    /// </summary>
    private bool _initializing;

    [ObservableProperty]
    private BlocklistGroupSelectionViewModel? _selectedBlocklistGroup;

    [ObservableProperty]
    private string _blocklistGroupHelperText = DevicesStrings.RequiredWhenProgrammed;

    [ObservableProperty]
    private ICollection<BlocklistGroupSelectionViewModel> _allBlocklistsGroups = new List<BlocklistGroupSelectionViewModel>();

    [ObservableProperty] private ICollectionView? _allBlocklistsGroupsCollectionView;
    [ObservableProperty] private bool _isBlockListGroupSelectionVisible = false;
    [ObservableProperty] private string? _selectedBlockListGroupName;

    [ObservableProperty]
    private List<PremiseSelectionViewModel> _premises = [];

    [ObservableProperty] private ICollectionView? _premisesCollectionView;
    [ObservableProperty, NotifyDataErrorInfo, CustomRequired] private PremiseSelectionViewModel? _selectedPremise;
    [ObservableProperty] private string _selectedPremisesHelperText = CommonStrings.Required;

    [ObservableProperty, NotifyDataErrorInfo, CustomRequired, RegexBasedInputValidation(RegexValidationType.Default)]
    private string _name;

    [ObservableProperty] private string _nameHelperText = CommonStrings.Required;

    [ObservableProperty, RegexBasedInputValidation(RegexValidationType.Default)]
    private string _cylinderExtension = string.Empty;

    [ObservableProperty] private bool _plannedStateNeeded = false;
    [ObservableProperty] private bool _showLockAdditionalFields = false;
    [ObservableProperty] private string _lockAdditionalFieldsButtonText = DevicesStrings.ShowAdditionalFields;

    [ObservableProperty] private bool _openableWithPrivateCode = false;
    [ObservableProperty] private bool _remoteOpenable = false;
    [ObservableProperty] private bool _saveAuditTrailsAutomatically = false;
    [ObservableProperty] private bool _collectsAuditTrails = true;

    /// <summary>
    ///  Prefer <see cref="SetTimeZoneAsSelected"/> over setting this directly, because that also
    ///  guarantees that the given time zone gets selected in <see cref="SelectedTimeZoneComboBoxItem"/>.
    /// </summary>
    [ObservableProperty]
    private List<TimeZoneComboBoxItemViewModel> _availableTimeZones = [];

    [ObservableProperty, NotifyDataErrorInfo, CustomValidation(typeof(DevicePageViewModel), nameof(ValidateSelectedTimeZone)), CustomRequired] 
    private TimeZoneComboBoxItemViewModel? _selectedTimeZoneComboBoxItem;

    [ObservableProperty] private string _timeZoneHelperText = CommonStrings.Required;

    [ObservableProperty] private bool _use24HourClock = UserInterfaceConstants.Use24HourClock;

    [ObservableProperty] private bool _canChangeProductCode = true;
    [ObservableProperty] private bool _canChangeType = true;

    [ObservableProperty] private bool _hasProgrammingStarted = false;
    [ObservableProperty] private bool _isPremisesDropDownOpen = false;

    [ObservableProperty] private string? _deviceStatusText;

    /// <summary>
    /// The debouncer is created here, so each instance owns exactly one and must be disposed to
    /// release it.
    /// </summary>
    protected DevicePageViewModel(IDebouncerFactory debouncerFactory)
    {
        DebouncerFactory = debouncerFactory;
        _pageDescriptionDebouncer = DebouncerFactory.Create();
    }

    public abstract DeviceType Type { get; init; }

    public abstract void Initialize(DeviceInformation deviceInformation, bool isNew);

    public bool Initializing
    {
        get => _initializing;
        set => _initializing = value;
    }

    public event EventHandler<string>? PageStateUpdated;
    public event EventHandler<PremiseSelectionViewModel?>? PremiseChanged;
    public event EventHandler? ValidatePageRequested;
    public event EventHandler? UpdatePageDescriptionRequested;

    public string DisplayText => DevicesMappers.MapDeviceTypeToString(Type);

    public string LanguageName => _languageName;

    /// <summary>
    /// Validates that a time zone is selected, unless the instance is an <see cref="OnlinePageViewModel"/>
    /// whose time zone selection is hidden.
    /// </summary>
    /// <param name="selectedTimeZone">The current value of <see cref="SelectedTimeZoneComboBoxItem"/></param>
    /// <param name="context">The <see cref="System.ComponentModel.DataAnnotations.ValidationContext"/> given as an argument to <see cref="CustomValidationAttribute"/>.</param>
    /// <returns>A validation error if a required time zone is missing, <see cref="ValidationResult.Success"/> otherwise.</returns>
    public static ValidationResult? ValidateSelectedTimeZone(TimeZoneComboBoxItemViewModel? selectedTimeZone, ValidationContext context)
    {
        // Non-online pages always require a time zone, and online pages require one only while the
        // selection is shown; a hidden selection always passes.
        if (context.ObjectInstance is not OnlinePageViewModel viewModel ||
            viewModel.IsTimeZoneSelectionVisible)
        {
            return selectedTimeZone is null
                ? new ValidationResult(SharedStrings.InformationMissing, [nameof(SelectedTimeZoneComboBoxItem)])
                : ValidationResult.Success;
        }

        return ValidationResult.Success;
    }

    public override bool ValidateAll(bool highlightErrors = false, bool preserveExistingErrors = false)
    {
        // The base result is ignored because the final answer is read from HasErrors once
        // hidden-field errors have been removed.
        base.ValidateAll(highlightErrors, preserveExistingErrors);

        // A blocklist group error is discarded while its selection is hidden, so a field the user
        // cannot see never makes the page invalid.
        if (!IsBlockListGroupSelectionVisible)
        {
            ClearErrors(nameof(SelectedBlocklistGroup));
        }

        return !HasErrors;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public virtual bool Equals(DevicePageViewModel? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;
        // The runtime types must match exactly, so two different device page subclasses never
        // compare equal even when their shared fields agree.
        if (GetType() != other.GetType()) return false;
        // Selected items are compared by Id or TimeZoneId rather than by reference, so pages built
        // from separate item instances with the same ids compare equal.
        return 
            Name == other.Name &&
            SelectedPremise?.Id == other.SelectedPremise?.Id &&
            CylinderExtension == other.CylinderExtension &&
            SelectedBlocklistGroup?.Id == other.SelectedBlocklistGroup?.Id &&
            OpenableWithPrivateCode == other.OpenableWithPrivateCode &&
            PlannedStateNeeded == other.PlannedStateNeeded &&
            RemoteOpenable == other.RemoteOpenable &&
            SaveAuditTrailsAutomatically == other.SaveAuditTrailsAutomatically &&
            CollectsAuditTrails == other.CollectsAuditTrails &&
            SelectedTimeZoneComboBoxItem?.TimeZoneId == other.SelectedTimeZoneComboBoxItem?.TimeZoneId &&
            HasProgrammingStarted == other.HasProgrammingStarted &&
            Use24HourClock == other.Use24HourClock &&
            Type == other.Type;
    }

    protected virtual void HandleSelectedPremiseChanged(PremiseSelectionViewModel? oldValue, PremiseSelectionViewModel? newValue)
    {
        // Helper text and the page state event are updated even when the premise is cleared; the
        // remaining steps run only for a non-null premise.
        SelectedPremisesHelperText = newValue is null
            ? CommonStrings.Required
            : string.Empty;

        InvokeSetPageStatusUpdatedEvent();

        if (newValue is null)
        {
            return;
        }

        // Once programming has started the time zone is left alone. Before that, Single requires
        // exactly one entry in AvailableTimeZones with the premise's TimeZoneId, and it throws if
        // there are zero or several.
        if (!HasProgrammingStarted)
        {
            SelectedTimeZoneComboBoxItem = AvailableTimeZones.Single(o => o.TimeZoneId == newValue.TimeZoneId);
        }

        PremiseChanged?.Invoke(this, newValue);

        InvokeUpdatePageDescriptionRequestedEvent();
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Only managed state is released, so the disposing flag is the only path that frees
            // the debouncer.
            _pageDescriptionDebouncer.Dispose();
        }
    }

    /// <summary>
    /// Sets the time zone with the id given in <paramref name="timeZoneId"/> as the currently selected time zone in
    /// <see cref="AvailableTimeZones"/> combo box items. If the time zone is not found, a new item is created for it and added to the available time zones.
    /// </summary>
    /// <param name="timeZoneId">The ID of the time zone to select.</param>
    protected void SetTimeZoneAsSelected(string? timeZoneId)
    {
        // Add-new entries are excluded so that an id can never select the dialog-opening item
        // itself.
        TimeZoneComboBoxItemViewModel? matchingItem = AvailableTimeZones.Find(o => o.TimeZoneId == timeZoneId && !o.IsAddNew);

        // A null or empty id that matches nothing leaves matchingItem null, which clears the
        // selection and shows the Required helper text.
        if (matchingItem is null && !string.IsNullOrEmpty(timeZoneId))
        {
            //
            // Selected time zone was not found in the existing items.
            //
            matchingItem = new TimeZoneComboBoxItemViewModel(timeZoneId, false);

            List<TimeZoneComboBoxItemViewModel> existingItems = AvailableTimeZones;
            // A new list is built instead of adding to the existing one, so that assigning it
            // raises the AvailableTimeZones change notification.
            List<TimeZoneComboBoxItemViewModel> updatedItems = [.. existingItems, matchingItem];

            // Sorting by IsAddNew puts the add-new entry last, and ThenBy orders the rest by id.
            // For example, [B, C, add-new] with a new id A becomes [A, B, C, add-new]. The list is
            // replaced before the selection is set, so the item already exists when it is
            // selected.
            AvailableTimeZones = updatedItems.OrderBy(o => o.IsAddNew).ThenBy(o => o.TimeZoneId).ToList();
        }

        SelectedTimeZoneComboBoxItem = matchingItem;
    }

    /// <summary>
    /// Setting invokeEvenWhenInitializing lets a caller announce the page state during
    /// initialization, which the property hooks cannot do.
    /// </summary>
    protected void InvokeSetPageStatusUpdatedEvent(bool invokeEvenWhenInitializing = false, string deviceName = "")
    {
        if (!invokeEvenWhenInitializing && Initializing)
        {
            return;
        }

        // deviceName is passed through unchanged and defaults to empty for every hook in this
        // class.
        PageStateUpdated?.Invoke(this, deviceName);
    }

    protected void InvokeUpdatePageDescriptionRequestedEvent()
    {
        if (Initializing) return;
        UpdatePageDescriptionRequested?.Invoke(this, EventArgs.Empty);
    }

    protected void InvokeValidatePageRequestedEvent()
    {
        if (Initializing) return;
        ValidatePageRequested?.Invoke(this, EventArgs.Empty);
    }

    [RelayCommand]
    private void UpdatePremiseSuggestions()
    {
        // The command only opens the premise drop-down; the filtering itself happens elsewhere.
        IsPremisesDropDownOpen = true;
    }

    [RelayCommand]
    private void ToggleDeviceAdditionalFields()
    {
        // The button caption follows the new visibility, so it offers Hide while the fields are
        // shown and Show while they are hidden.
        ShowLockAdditionalFields = !ShowLockAdditionalFields;

        LockAdditionalFieldsButtonText = ShowLockAdditionalFields
            ? DevicesStrings.HideAdditionalFields
            : DevicesStrings.ShowAdditionalFields;
    }

    private async Task OpenAddNewTimeZoneDialog(TimeZoneComboBoxItemViewModel? oldValue)
    {
        // An empty result or null means no time zone was chosen.
        string? newTimeZoneId = await SelectNewTimeZone();
        
        if (string.IsNullOrEmpty(newTimeZoneId))
        {
            // Restoring the old item runs the change hook again with that item. This replaces the
            // add-new entry that triggered the dialog.
            SelectedTimeZoneComboBoxItem = oldValue;
            return;
        }
        
        SetTimeZoneAsSelected(newTimeZoneId);
    }

    private async Task<string?> SelectNewTimeZone()
    {
        string? newTimeZoneId = await GenericDialogHandler.ShowAddTimeZoneDialog(
            [.. AvailableTimeZones.Where(o => !string.IsNullOrEmpty(o.TimeZoneId)).Select(o =>o.TimeZoneId!)],
            UserInterfaceConstants.WizardDialog);

        return newTimeZoneId;
    }

    partial void OnSelectedBlocklistGroupChanged(BlocklistGroupSelectionViewModel? value)
    {
        // With no group selected, the text says the group is required when programmed. With a
        // group selected, it says the group cannot be changed after programming.
        BlocklistGroupHelperText = value is null
            ? DevicesStrings.RequiredWhenProgrammed
            : DevicesStrings.CannotBeChangedAfterProgramming;

        InvokeSetPageStatusUpdatedEvent();
        InvokeUpdatePageDescriptionRequestedEvent();
    }

    partial void OnAllBlocklistsGroupsChanged(ICollection<BlocklistGroupSelectionViewModel> value)
    {
        // GetDefaultView returns the shared default view for this collection instance, so a newly
        // assigned collection gets its own view. Refresh then reapplies any sorting or filtering
        // to it.
        AllBlocklistsGroupsCollectionView = CollectionViewSource.GetDefaultView(value);
        AllBlocklistsGroupsCollectionView.Refresh();
    }

    partial void OnPremisesChanged(List<PremiseSelectionViewModel> value)
    {
        // Works the same way as the blocklist view: a new premises list gets its own default view,
        // which is then refreshed.
        PremisesCollectionView = CollectionViewSource.GetDefaultView(value);
        PremisesCollectionView.Refresh();
    }

    partial void OnSelectedPremiseChanged(PremiseSelectionViewModel? oldValue, PremiseSelectionViewModel? newValue)
    {
        // Delegates to a virtual method so subclasses can extend premise handling while the
        // generated hook stays private.
        HandleSelectedPremiseChanged(oldValue, newValue);
    }

    partial void OnNameChanged(string value)
    {
        NameHelperText = string.IsNullOrWhiteSpace(value)
            ? CommonStrings.Required
            : string.Empty;

        // The page state is reported at once, but the description request is debounced, so rapid
        // typing produces one request after the pause instead of one per keystroke.
        InvokeSetPageStatusUpdatedEvent();
        
        _pageDescriptionDebouncer.Debounce(InvokeUpdatePageDescriptionRequestedEvent);
    }

    partial void OnCylinderExtensionChanged(string value)
    {
        InvokeSetPageStatusUpdatedEvent();
    }

    partial void OnOpenableWithPrivateCodeChanged(bool value)
    {
        InvokeSetPageStatusUpdatedEvent();
    }

    partial void OnRemoteOpenableChanged(bool value)
    {
        InvokeSetPageStatusUpdatedEvent();
    }

    partial void OnSaveAuditTrailsAutomaticallyChanged(bool value)
    {
        InvokeSetPageStatusUpdatedEvent();
    }
    
    partial void OnCollectsAuditTrailsChanged(bool value)
    {
        InvokeSetPageStatusUpdatedEvent();
    }
    
    partial void OnSelectedTimeZoneComboBoxItemChanged(TimeZoneComboBoxItemViewModel? oldValue, TimeZoneComboBoxItemViewModel? newValue)
    {
        // A null selection returns early with the Required text and raises no page state event.
        switch (newValue)
        {
            case null:
                TimeZoneHelperText = CommonStrings.Required;
                return;
            case { IsAddNew: true }:
                // The dialog task is not awaited, so the code below sets the helper text and
                // raises the page state event before the user has answered the dialog.
                OpenAddNewTimeZoneDialog(oldValue);
                break;
        }

        // Any non-null selection, including the add-new entry, gets the text saying it cannot be
        // changed after programming.
        TimeZoneHelperText = DevicesStrings.CannotBeChangedAfterProgramming;

        InvokeSetPageStatusUpdatedEvent();
    }
}
