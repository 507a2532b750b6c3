/*
 * Holds the editable state of a relay lock: its name, placement code, premise choice, unlock
 * duration and remote-unlock option, with the remote-unlock option backed by a license service.
 * Each instance subscribes to the service's license-count event when constructed and unsubscribes
 * in Dispose. InitializeLicenseCountAsync loads the count and visibility while IsInitializing is
 * true, so that setup does not take or release licenses. Clone goes through the copy constructor,
 * and Equals compares the editable values field by field.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Threading.Tasks;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.Controls;
using JaldaTra.Shared;
using Autofac;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;

namespace dalbeNia.wpf.IxneZo.Devices.Manage;

public partial class RelayLockViewModel : ObservableValidatorBase, ICloneable, IEquatable<RelayLockViewModel>, IDisposable
{
    /// <summary>
    /// The copy constructor passes this same service instance to the clone, so several view models
    /// can share one service and each holds its own subscription.
    /// </summary>
    private readonly dalbeNia.wpf.IxneZo.Security.Sydeto.IRemoteUnlockLicenseService _licenseService;

    #region Properties

    [ObservableProperty]
    private TextBoxWithUpDownButtonsViewModel _unlockDurationViewModel = new TextBoxWithUpDownButtonsViewModel();

    [ObservableProperty]
    [RegexBasedInputValidation]
    private string _placementCode = string.Empty;

    [ObservableProperty]
    private string _placementCodeHelperText = string.Empty;

    [NotifyDataErrorInfo]
    [CustomRequired(nameof(CommonStrings.Validation_Required))]
    [ObservableProperty]
    [RegexBasedInputValidation]
    private string _name = string.Empty;

    [ObservableProperty]
    private string _nameHelperText = CommonStrings.Required;

    [ObservableProperty]
    private string _selectedPremisesHelperText = CommonStrings.Required;

    [CustomRequired(nameof(CommonStrings.Validation_Required))]
    [ObservableProperty]
    [NotifyDataErrorInfo]
    private PremiseSelectionViewModel? _selectedPremise;

    [ObservableProperty]
    private List<PremiseSelectionViewModel> _premises = new();

    [ObservableProperty]
    private bool _isPremisesDropDownOpen;
    #endregion

    #region Remote Unlock Props

    [ObservableProperty]
    private bool _isRemoteUnlockSelected;

    [ObservableProperty]
    private bool? _isRemoteUnlockOptionEnabled;

    [ObservableProperty]
    private bool _isRemoteUnlockSectionVisible;

    [ObservableProperty]
    private int? _remoteUnlockLicenseCount;

    [ObservableProperty]
    private string _remotelyOpenCheckBoxText;

    [ObservableProperty]
    private bool _canBeOpenedRemotely;

    #endregion

    #region RemoteUnlockLogic

    public async Task InitializeLicenseCountAsync()
    {
        // Assigning RemoteUnlockLicenseCount below runs OnRemoteUnlockLicenseCountChanged, which
        // sets IsRemoteUnlockOptionEnabled; the assignment after it overwrites that value and also
        // checks system access.
        IsInitializing = true;
        RemoteUnlockLicenseCount = await _licenseService.GetAvailableLicensesAsync();
        IsRemoteUnlockSectionVisible = _licenseService.IsRemoteUnlockSectionVisible();
        // A null count makes the comparison false. For example, with a count of 0 and nothing
        // selected the option is disabled, but with the option already selected it stays enabled
        // so it can be cleared, unless the service reports system access.
        IsRemoteUnlockOptionEnabled = !_licenseService.IsSystemAccess() && (RemoteUnlockLicenseCount > 0 || IsRemoteUnlockSelected);
        IsInitializing = false;

    }

    #endregion

    #region Constructor

    public RelayLockViewModel(dalbeNia.wpf.IxneZo.Security.Sydeto.IRemoteUnlockLicenseService licenseService)
    {
        _licenseService = licenseService;
        _licenseService.RemoteOpenLicenseCountChanged += OnRemoteOpenLicenseCountChanged;
    }

    /// <summary>
    /// Assigns backing fields directly so the generated change handlers do not run. No license is
    /// taken and no helper text is recomputed while copying.
    /// </summary>
    public RelayLockViewModel(RelayLockViewModel existingRelayLockViewModel)
    {
        _licenseService = existingRelayLockViewModel._licenseService;
        _licenseService.RemoteOpenLicenseCountChanged += OnRemoteOpenLicenseCountChanged;

        // Creates a new duration view model holding only the seconds and the helper text, so edits
        // to the copy do not reach the original's instance.
        UnlockDurationViewModel = new()
        {
            UnlockDurationInSeconds = existingRelayLockViewModel.UnlockDurationViewModel.UnlockDurationInSeconds,
            UnlockDurationHelperText = existingRelayLockViewModel.UnlockDurationViewModel.UnlockDurationHelperText,
        };

        _placementCode = existingRelayLockViewModel.PlacementCode;
        _placementCodeHelperText = existingRelayLockViewModel.PlacementCodeHelperText;

        _name = existingRelayLockViewModel.Name;
        _nameHelperText = existingRelayLockViewModel.NameHelperText;

        _selectedPremisesHelperText = existingRelayLockViewModel.SelectedPremisesHelperText;

        // A null SelectedPremise stays null; otherwise the selected premise and every entry in the
        // list are replaced by their Clone results.
        _selectedPremise = (PremiseSelectionViewModel)existingRelayLockViewModel.SelectedPremise?.Clone();
        _premises = existingRelayLockViewModel.Premises.Select(p => (PremiseSelectionViewModel)p.Clone()).ToList();

        _remotelyOpenCheckBoxText = existingRelayLockViewModel.RemotelyOpenCheckBoxText;
        _remoteUnlockLicenseCount = existingRelayLockViewModel.RemoteUnlockLicenseCount;
        _canBeOpenedRemotely = existingRelayLockViewModel.CanBeOpenedRemotely;
        _isRemoteUnlockSelected = existingRelayLockViewModel.IsRemoteUnlockSelected;
        _isRemoteUnlockOptionEnabled = existingRelayLockViewModel.IsRemoteUnlockOptionEnabled;
        _isRemoteUnlockSectionVisible = existingRelayLockViewModel.IsRemoteUnlockSectionVisible;

        // Clearing the flag at the end lets later checkbox toggles on the copy take and release
        // licenses.
        IsInitializing = false;

    }
    #endregion

    #region Events

    private void OnRemoteOpenLicenseCountChanged(object? sender, int e)
    {
        // Setting the property also rebuilds the checkbox text and the enabled state through
        // OnRemoteUnlockLicenseCountChanged.
        RemoteUnlockLicenseCount = e;
    }

    public bool IsInitializing { get; set; } = true;
    partial void OnIsRemoteUnlockSelectedChanged(bool value)
    {
        // Skips license calls while values are being loaded or copied.
        if (IsInitializing)
            return;

        // After initialization, each toggle makes exactly one service call: checking takes a
        // license and unchecking releases one.
        if (value)
            _licenseService.TakeLicense();
        else
            _licenseService.ReleaseLicense();
    }

    partial void OnRemoteUnlockLicenseCountChanged(int? value)
    {
        // The text has three forms: 0 and 1 use fixed strings, and any other value, such as 5, is
        // inserted into the "many" format string.
        if (value == 0)
        {
            RemotelyOpenCheckBoxText = SharedStrings.RelayLockCanBeRemotelyUnlocked + " " + SharedStrings.RelayLockNoRemoteOpenLicensesAvailable;
        }
        else if (value == 1)
        {
            RemotelyOpenCheckBoxText = SharedStrings.RelayLockCanBeRemotelyUnlocked + " " + SharedStrings.RelayLockOneRemoteOpenLicensesAvailable;
        }
        else
        {
            RemotelyOpenCheckBoxText = SharedStrings.RelayLockCanBeRemotelyUnlocked + " " + string.Format(SharedStrings.RelayLockManyRemoteOpenLicensesAvailable, value);
        }

        // Keeps the option enabled while it is selected, even at zero licenses, so it can still be
        // unchecked. A null count also counts as not zero here. Unlike
        // InitializeLicenseCountAsync, this check ignores system access.
        IsRemoteUnlockOptionEnabled = IsRemoteUnlockSelected || value != 0;
    }

    partial void OnNameChanged(string value)
    {
        // A name made only of whitespace is treated as missing and shows the Required text.
        NameHelperText = string.IsNullOrWhiteSpace(value) ? CommonStrings.Required : string.Empty;
    }

    partial void OnSelectedPremiseChanged(PremiseSelectionViewModel value)
    {
        SelectedPremisesHelperText = value is null ? CommonStrings.Required : string.Empty;
    }

    #endregion

    /// <summary>
    /// The clone subscribes to the license event on its own, so it also needs Dispose.
    /// </summary>
    public object Clone() => new RelayLockViewModel(this);

    public void Dispose()
    {
        // Removes the handler so that the service no longer holds a reference to this view model
        // or pushes counts to it.
        _licenseService.RemoteOpenLicenseCountChanged -= OnRemoteOpenLicenseCountChanged;
        GC.SuppressFinalize(this);
    }

    public bool Equals(RelayLockViewModel? other)
    {
        if (other is null)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        // Premises match by Id only, and two null premises are equal. Unlock duration matches by
        // seconds alone, and the helper texts are not compared.
        return PlacementCode == other.PlacementCode &&
                SelectedPremise?.Id == other.SelectedPremise?.Id &&
                Name == other.Name &&
                CanBeOpenedRemotely == other.CanBeOpenedRemotely &&
                RemotelyOpenCheckBoxText == other.RemotelyOpenCheckBoxText &&
                RemoteUnlockLicenseCount == other.RemoteUnlockLicenseCount &&
                UnlockDurationViewModel.UnlockDurationInSeconds == other.UnlockDurationViewModel.UnlockDurationInSeconds &&
                IsRemoteUnlockSelected == other.IsRemoteUnlockSelected &&
                IsRemoteUnlockOptionEnabled == other.IsRemoteUnlockOptionEnabled &&
                IsRemoteUnlockSectionVisible == other.IsRemoteUnlockSectionVisible;
    }
}
