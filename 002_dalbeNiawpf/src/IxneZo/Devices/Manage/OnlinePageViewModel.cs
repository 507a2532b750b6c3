/*
 * View model for the online-module device page: the device's product code decides which fields are
 * shown, and Initialize fills the page from a DeviceInformation record. ProductCodeChanged sets
 * the visibility flags that Initialize and ValidateAll later read, so it should run before both.
 * Each relay lock child view model is subscribed to, and its relevant changes are forwarded as
 * property changes and page-status updates. Validation clears errors for hidden fields, equality
 * compares the editable state field by field, and disposal removes the relay lock subscriptions.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Linq;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using JaldaTra.Domain.Common;
using JaldaTra.Shared.Locks;
using dalbeNia.wpf.IxneZo.Common.Controls;
using dalbeNia.wpf.IxneZo.Security.Sydeto;
using System;

namespace dalbeNia.wpf.IxneZo.Devices.Manage;

// Constants
public partial class OnlinePageViewModel : DevicePageViewModel, IDisposable, IEquatable<OnlinePageViewModel>
{
    /// <summary>
    /// Product codes are tested with Contains, not equality, so any code string that includes this
    /// text takes the N501 branch; a code containing both constants turns on both sets of fields in
    /// ProductCodeChanged.
    /// </summary>
    private const string N501ProductCode = "N501";
    private const string N502ProductCode = "N502";

    private readonly ITimeZoneCache _timeZoneCache;
    private readonly ILicenseService _licenseService;
    /// <summary>
    /// Defaults to OnlineModule; the init accessor on Type lets an object initializer replace it,
    /// after which it cannot change.
    /// </summary>
    private readonly DeviceType _type = DeviceType.OnlineModule;

    /// <summary>
    /// Makes Dispose(bool) run its unsubscription and base disposal at most once.
    /// </summary>
    private bool _disposed;

    public OnlinePageViewModel(ITimeZoneCache timeZoneCache, ILicenseService licenseService, IDebouncerFactory debouncerFactory) : base(debouncerFactory)
    {
        _timeZoneCache = timeZoneCache;
        _licenseService = licenseService;
    }

    // Inherited properties
    public override DeviceType Type
    {
        init => _type = value;
        get => _type;
    }

    // Properties
    public bool IsCollectsAuditTrailsEnabled => !HasProgrammingStarted;

    /// <summary>
    /// A null selection is an error only while IsLinkedNetworkModuleVisible is true; ValidateAll
    /// also clears this property's errors when the field is hidden.
    /// </summary>
    [ObservableProperty] [NotifyDataErrorInfo] [CustomValidation(typeof(OnlinePageViewModel), nameof(ValidateLinkedNetworkModule))]
    private NetworkModuleSelectionViewModel _linkedNetworkModule;

    // Observable properties
    [ObservableProperty] private bool _isSoftwareUpdateTimeVisible;
    [ObservableProperty] private bool _isLinkedNetworkModuleVisible;
    [ObservableProperty] private bool _isLinkedNetworkModuleTimeZoneVisible;
    [ObservableProperty] private bool _isPremisesSelectionVisible;
    [ObservableProperty] private bool _isReadOnlyTimeZoneVisible;
    [ObservableProperty] private bool _isTimeZoneSelectionVisible;
    [ObservableProperty] private bool _isLinkedNetworkModuleReadOnlyFieldVisible;
    [ObservableProperty] private ObservableCollection<RelayLockViewModel> _relayLockViewModels = [];
    [ObservableProperty] private ObservableCollection<NetworkModuleSelectionViewModel> _availableNetworkModules = [];

    [ObservableProperty]
    [RegexBasedInputValidation]
    [NotifyDataErrorInfo]
    [CustomValidation(typeof(OnlinePageViewModel), nameof(IsValidSerialNumber))]
    private string _serialNumber = string.Empty;

    [ObservableProperty] private string _serialNumberHelperText = CommonStrings.Required;

    [ObservableProperty] [NotifyDataErrorInfo]
    [CustomRequired(nameof(CommonStrings.Validation_Required))]
    private DateTime? _softwareUpdateTime = DateTime.Today.AddSeconds(7200);

    [ObservableProperty] private string _linkedNetworkModuleTimeZone = string.Empty;

    // Software update time as seconds from midnight
    public int UpdateTimeFromMidnightInSeconds
    {
        get
        {
            // A null time yields 0, the same value as midnight.
            if (SoftwareUpdateTime == null) { return 0; }

            var softwareUpdateAsTimestamp = SoftwareUpdateTime.GetValueOrDefault();

            var timeOfDay = softwareUpdateAsTimestamp.TimeOfDay;
            // The cast truncates fractional seconds: 02:30:15.9 gives 9015. Casting a double to
            // int? never produces null, so GetValueOrDefault returns that number.
            var diffToMidnight = (int?)timeOfDay.TotalSeconds;

            return diffToMidnight.GetValueOrDefault();
        }
    }

    [ObservableProperty]
    private string _linkedNetworkModuleHelperText = CommonStrings.Required;

    // Methods
    public static ValidationResult ValidateLinkedNetworkModule(NetworkModuleSelectionViewModel viewModel, ValidationContext context)
    {

        // The cast assumes the object being validated is an OnlinePageViewModel, because
        // visibility is read from the instance rather than passed in.
        return viewModel == null && ((OnlinePageViewModel)context.ObjectInstance).IsLinkedNetworkModuleVisible
            ? new ValidationResult(CommonStrings.Required)
            : ValidationResult.Success;
    }

    public static ValidationResult IsValidSerialNumber(string serialNumber)
    {
        // Blank or whitespace input reports Required before any format check; only non-blank input
        // reaches DeviceSerialNumberValidations.
        return string.IsNullOrWhiteSpace(serialNumber)
            ? new ValidationResult(CommonStrings.Required)
            : DeviceSerialNumberValidations.IsValidSerialNumber(serialNumber)
                ? ValidationResult.Success
                : new ValidationResult(DevicesStrings.SerialNumberValidationError);
    }

    /// <summary>
    /// Two distinct selection objects for the same module count as equal because only Id is
    /// compared; two nulls are equal.
    /// </summary>
    private static bool AreLinkedNetworkModulesEqual(NetworkModuleSelectionViewModel current, NetworkModuleSelectionViewModel other)
    {
        if (current == null && other == null) { return true; }

        if (current == null || other == null) { return false; }

        return current.Id == other.Id;
    }

    public override void Initialize(DeviceInformation deviceInformation, bool isNew)
    {
        // Without online module data nothing is set, so the page keeps its defaults.
        if (deviceInformation.OnlineModuleInformation == null)
        {
            return;
        }

        // HasProgrammingStarted is read at call time, so it must already be set: once programming
        // has started, the time zone and linked module become read-only fields instead of
        // selectors.
        IsReadOnlyTimeZoneVisible = deviceInformation.ProductCode.Contains(N501ProductCode) && HasProgrammingStarted;
        IsTimeZoneSelectionVisible = deviceInformation.ProductCode.Contains(N501ProductCode) && !HasProgrammingStarted;
        // AllBlocklistsGroups must be loaded before this call, or the selector stays hidden and
        // SelectedBlocklistGroup resolves to null.
        IsBlockListGroupSelectionVisible = AllBlocklistsGroups.Count > 0 && !HasProgrammingStarted;
        Name = deviceInformation.Name;
        // A new device starts with an empty serial, which OnSerialNumberChanged turns into
        // Required helper text.
        SerialNumber = isNew ? "" : deviceInformation.OnlineModuleInformation.GetCode();
        SelectedBlocklistGroup = AllBlocklistsGroups.FirstOrDefault(group => group.Id.Equals(deviceInformation.BlocklistGroupId));
        IsLinkedNetworkModuleVisible = deviceInformation.ProductCode.Contains(N502ProductCode) && !HasProgrammingStarted;
        IsLinkedNetworkModuleReadOnlyFieldVisible = deviceInformation.ProductCode.Contains(N502ProductCode) && HasProgrammingStarted;

        // For N501 a selection is built from the owner's Id and the device's own name; otherwise
        // it is looked up in AvailableNetworkModules, which must be filled first. Setting
        // LinkedNetworkModule starts the asynchronous time zone lookup in
        // OnLinkedNetworkModuleChanged.
        if (deviceInformation.ProductCode.Contains(N501ProductCode))
        {
            LinkedNetworkModule = new NetworkModuleSelectionViewModel(deviceInformation.OnlineModuleInformation.GetOwner().Id,
                deviceInformation.Name, false);
        }
        else
        {
            LinkedNetworkModule = AvailableNetworkModules.FirstOrDefault(module => module.Id == deviceInformation.OnlineModuleInformation.GetOwner().Id);
        }

        if (LinkedNetworkModule == null)
        {
            // The flag makes the status update fire even though the page is still initializing.
            InvokeSetPageStatusUpdatedEvent(invokeEvenWhenInitializing: true);
        }

        // Only ProductCodeChanged sets this flag, so it must run earlier for the stored time to
        // load. GetOrder is read as seconds after midnight, the inverse of
        // UpdateTimeFromMidnightInSeconds: 9015 gives today at 02:30:15.
        if (IsSoftwareUpdateTimeVisible)
        {
            SoftwareUpdateTime = DateTime.Today.AddSeconds(deviceInformation.OnlineModuleInformation.GetOrder());
        }

        SetTimeZoneAsSelected(deviceInformation.TimeZone);
        // SingleOrDefault yields null when no premise matches and throws when two share the Id.
        SelectedPremise = Premises.SingleOrDefault(x => x.Id == deviceInformation.PremiseId);
        RelayLockViewModels.Clear();

        // Each stored item maps Label to Name, Code to PlacementCode, Key to the premise, Id to
        // the unlock duration in seconds and IsForced to remote unlock; Premises.Single throws if
        // no premise matches Key.
        foreach (RelayLockViewModel relayLock in deviceInformation.OnlineModuleInformation.GetItems().Select(relayLock => new RelayLockViewModel(_licenseService)
        {
            Name = relayLock.Label,
            PlacementCode = relayLock.Code,
            Premises = Premises,
            SelectedPremise = Premises.Single(x => x.Id == relayLock.Key),
            UnlockDurationViewModel = new TextBoxWithUpDownButtonsViewModel { UnlockDurationInSeconds = relayLock.Id },
            IsRemoteUnlockSelected = relayLock.IsForced
        }))
        {
            relayLock.PropertyChanged += RelayLockViewModelOnPropertyChanged;
            relayLock.UnlockDurationViewModel.PropertyChanged += RelayLockUnlockDurationViewModelOnPropertyChanged;
            // The license count load is started but not awaited, so it finishes after Initialize
            // returns.
            _ = relayLock.InitializeLicenseCountAsync();
            // Cleared only after the initializer values and subscriptions are in place.
            relayLock.IsInitializing = false;
            RelayLockViewModels.Add(relayLock);
        };

        CylinderExtension = deviceInformation.OnlineModuleInformation.GetTitle();
        CollectsAuditTrails = deviceInformation.IsCollectAuditTrailsSelected;
    }

    // Overrides
    public override bool ValidateAll(bool highlightErrors = false, bool preserveExistingErrors = false)
    {
        // The base result is ignored; errors for hidden fields are cleared afterwards, and
        // HasErrors is read only after that clearing.
        base.ValidateAll(highlightErrors, preserveExistingErrors);

        if (!IsLinkedNetworkModuleVisible)
        {
            ClearErrors(nameof(LinkedNetworkModule));
        }

        if (!IsPremisesSelectionVisible)
        {
            ClearErrors(nameof(SelectedPremise));
        }

        if (!IsTimeZoneSelectionVisible)
        {
            ClearErrors(nameof(SelectedTimeZoneComboBoxItem));
        }

        return !HasErrors;
    }

    /// <summary>
    /// Any other derived type casts to null and so compares unequal.
    /// </summary>
    public override bool Equals(DevicePageViewModel other) => Equals(other as OnlinePageViewModel);

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public bool Equals(OnlinePageViewModel other)
    {
        // A null or base-unequal argument returns false before the reference check.
        if (other == null || !base.Equals(other))
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // SequenceEqual makes element order matter in both collections, while LinkedNetworkModule
        // is compared by Id only.
        return Type == other.Type
               && Name == other.Name
               && SerialNumber == other.SerialNumber
               && SoftwareUpdateTime.Equals(other.SoftwareUpdateTime)
               && IsSoftwareUpdateTimeVisible == other.IsSoftwareUpdateTimeVisible
               && RelayLockViewModels.SequenceEqual(other.RelayLockViewModels)
               && IsLinkedNetworkModuleVisible == other.IsLinkedNetworkModuleVisible
               && AvailableNetworkModules.SequenceEqual(other.AvailableNetworkModules)
               && AreLinkedNetworkModulesEqual(LinkedNetworkModule, other.LinkedNetworkModule)
               && CylinderExtension == other.CylinderExtension;
    }

    protected override void Dispose(bool disposing)
    {
        if (_disposed)
        {
            return;
        }

        // The base is disposed first, then the handlers attached in Initialize and SetRelayLocks
        // are detached before each relay lock is disposed.
        base.Dispose(disposing);

        if (disposing)
        {
            foreach (RelayLockViewModel relayLockViewModel in RelayLockViewModels)
            {
                relayLockViewModel.PropertyChanged -= RelayLockViewModelOnPropertyChanged;
                if (relayLockViewModel.UnlockDurationViewModel != null)
                {
                    relayLockViewModel.UnlockDurationViewModel.PropertyChanged -= RelayLockUnlockDurationViewModelOnPropertyChanged;
                }
                relayLockViewModel.Dispose();
            }
        }

        _disposed = true;
    }

    protected override void HandleSelectedPremiseChanged(PremiseSelectionViewModel oldValue, PremiseSelectionViewModel newValue)
    {
        // A new premise fills only relay locks that have none; locks with their own premise keep
        // it, and a null value changes no lock.
        if (newValue != null)
        {
            foreach (RelayLockViewModel model in RelayLockViewModels)
            {
                if (model.SelectedPremise is null)
                {
                    model.SelectedPremise = newValue;
                }
            }
        }

        base.HandleSelectedPremiseChanged(oldValue, newValue);
    }

    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);

        if (e.PropertyName == nameof(HasProgrammingStarted))
        {
            // This notification re-enters this override, so it can also raise the page status
            // update.
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsCollectsAuditTrailsEnabled)));
        }

        // Status-related properties are excluded so that changing them raises no page-status
        // update, and nothing is raised while Initializing or IsBusy.
        if (!Initializing && !IsBusy && e.PropertyName != nameof(IsBusy) && e.PropertyName != nameof(HasErrors) && e.PropertyName != nameof(DeviceStatusText))
        {
            InvokeSetPageStatusUpdatedEvent();
        }
    }

    internal void ProductCodeChanged(string value)
    {
        // A null or empty code leaves every visibility flag unchanged.
        if (!string.IsNullOrEmpty(value))
        {
            IsSoftwareUpdateTimeVisible = value.Contains(N501ProductCode);
            IsLinkedNetworkModuleVisible = value.Contains(N502ProductCode);

            IsLinkedNetworkModuleTimeZoneVisible = value.Contains(N502ProductCode) && LinkedNetworkModule != null;
            // Premise selection is shown for N501, or for any code when no premise is selected
            // yet.
            IsPremisesSelectionVisible = value.Contains(N501ProductCode) || SelectedPremise == null;
            IsReadOnlyTimeZoneVisible = value.Contains(N501ProductCode) && HasProgrammingStarted;
            IsTimeZoneSelectionVisible = value.Contains(N501ProductCode) && !HasProgrammingStarted;
        }
    }

    /// <summary>
    /// Appends without clearing: calling twice with 2 leaves four relay locks; zero or a negative
    /// count adds none.
    /// </summary>
    internal void SetRelayLocks(int numberOfRelayLocks)
    {
        for (var i = 0; i < numberOfRelayLocks; i++)
        {
            var relayLockViewModel = new RelayLockViewModel(_licenseService);
            relayLockViewModel.PropertyChanged += RelayLockViewModelOnPropertyChanged;
            relayLockViewModel.UnlockDurationViewModel.PropertyChanged += RelayLockUnlockDurationViewModelOnPropertyChanged;
            _ = relayLockViewModel.InitializeLicenseCountAsync();
            relayLockViewModel.IsInitializing = false;
            RelayLockViewModels.Add(relayLockViewModel);
        }
    }

    private void RelayLockViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Forwarded changes re-enter OnPropertyChanged with the relay lock's property name, and
        // the direct call then raises the status update even while Initializing.
        if (e.PropertyName is not (nameof(RelayLockViewModel.HasErrors)
            or nameof(RelayLockViewModel.RemotelyOpenCheckBoxText)
            or nameof(RelayLockViewModel.RemoteUnlockLicenseCount)
            or nameof(RelayLockViewModel.CanBeOpenedRemotely)
            or nameof(RelayLockViewModel.IsRemoteUnlockOptionEnabled)))
        {
            OnPropertyChanged(e);
            InvokeSetPageStatusUpdatedEvent();
        }
    }

    private void RelayLockUnlockDurationViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Only the duration value is forwarded; other changes on the duration view model are
        // ignored.
        if (e.PropertyName == nameof(TextBoxWithUpDownButtonsViewModel.UnlockDurationInSeconds))
        {
            OnPropertyChanged(e);
            InvokeSetPageStatusUpdatedEvent();
        }
    }

    async partial void OnLinkedNetworkModuleChanged(NetworkModuleSelectionViewModel value)
    {
        if (value != null)
        {
            // When the lookup returns null, no field changes, so the helper text and time zone
            // visibility keep their previous values.
            string timeZoneId = await _timeZoneCache.GetTimeZoneIdAsync(value.Id);

            if (timeZoneId != null)
            {
                IsLinkedNetworkModuleTimeZoneVisible = true;
                LinkedNetworkModuleHelperText = string.Empty;

                LinkedNetworkModuleTimeZone = timeZoneId;
                InvokeSetPageStatusUpdatedEvent();
            }
        }
        else
        {
            // LinkedNetworkModuleTimeZone keeps its last value; only its visibility and the helper
            // text are reset.
            IsLinkedNetworkModuleTimeZoneVisible = false;
            LinkedNetworkModuleHelperText = CommonStrings.Required;
        }
    }

    partial void OnSerialNumberChanged(string value)
    {
        // A non-blank serial shows that it cannot be changed after programming instead of
        // Required.
        SerialNumberHelperText = string.IsNullOrWhiteSpace(value)
            ? CommonStrings.Required
            : DevicesStrings.CannotBeChangedAfterProgramming;
        InvokeSetPageStatusUpdatedEvent();
    }

    partial void OnSoftwareUpdateTimeChanged(DateTime? value)
    {
        // Every update time change, including setting it to null, raises a page-status update.
        InvokeSetPageStatusUpdatedEvent();
    }
}
