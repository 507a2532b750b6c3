/*
 * A view model for a network module's device page. It loads a device's network settings into
 * bindable properties, checks them with attribute-driven validators, and reports edits back as
 * page-status updates. Initialize() reads a NetworkModuleDescriptor into the fields, sets one
 * server-verification flag from its pinning mode, and then sends NetworkModuleInitializedMessage.
 * The DHCP and DNS checkboxes control two things: which address fields are shown, and whether the
 * validators require or skip those fields. GetNetworkModulePinningMode() and
 * UpdateTimeFromMidnightInSeconds turn the UI state back into module values, and Equals() compares
 * every editable field for change detection.
 */
#pragma warning disable SA1636

using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using dalbeNia.wpf.IxneZo.Devices.Messages;
using JaldaTra.Domain.Common;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.NetworkModules;

namespace dalbeNia.wpf.IxneZo.Devices.Manage;

public partial class NetworkPageViewModel : DevicePageViewModel
{
    /// <summary>
    /// Used only by Initialize() to announce that a module finished loading.
    /// </summary>
    private readonly IMessenger _messenger;
    /// <summary>
    /// Backing store for the init-only Type property; it is assigned nowhere else.
    /// </summary>
    private readonly DeviceType deviceType;

    /// <summary>
    /// Starts true, so a fresh instance reports PublicKeyAndDomainCheck from
    /// GetNetworkModulePinningMode() until Initialize() clears the flags.
    /// </summary>
    [ObservableProperty]
    private bool _isPublicKeyPinningAndDomainNameVerificationSelected = true;

    /// <summary>
    /// Defaults to 02:00 today (7200 seconds after midnight); Initialize() replaces it with the
    /// module's stored offset.
    /// </summary>
    [ObservableProperty]
    [CustomRequired("Validation_Required")]
    [NotifyDataErrorInfo]
    private DateTime? _softwareUpdateTime = DateTime.Today.AddSeconds(7200);

    /// <summary>
    /// Checked both by IsValidSerialNumber and by the regex attribute; NotifyDataErrorInfo makes
    /// the generated setter validate on every change.
    /// </summary>
    [ObservableProperty]
    [NotifyDataErrorInfo]
    [CustomValidation(typeof(NetworkPageViewModel), nameof(IsValidSerialNumber))]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    private string _serialNumber = string.Empty;

    [ObservableProperty]
    private bool _isDoNotUseDhcpSelected;

    [ObservableProperty]
    private bool _isDoNotObtainDnsServerAddressAutomaticallySelected;

    [ObservableProperty]
    private bool _areIpFieldVisible;

    [ObservableProperty]
    private bool _areDnsServerFieldsVisible;

    [ObservableProperty]
    private bool _isPublicKeyPinningSelected;

    [ObservableProperty]
    private bool _isDomainNameVerificationSelected;

    [ObservableProperty]
    private bool _isNoServerVerificationSelected;

    [CustomValidation(typeof(NetworkPageViewModel), nameof(ValidateStaticIpAddress))]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    [ObservableProperty]
    [NotifyDataErrorInfo]
    private string _staticIpAddress;

    [CustomValidation(typeof(NetworkPageViewModel), nameof(ValidateDefaultGateway))]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    [ObservableProperty]
    [NotifyDataErrorInfo]
    private string _defaultGateway;

    [ObservableProperty]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    [NotifyDataErrorInfo]
    [CustomValidation(typeof(NetworkPageViewModel), nameof(ValidateNetworkMask))]
    private string _networkMask;

    [ObservableProperty]
    [CustomValidation(typeof(NetworkPageViewModel), nameof(ValidatePreferredDnsServer))]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    [NotifyDataErrorInfo]
    private string _preferredDnsServer;

    /// <summary>
    /// Unlike the other address fields it has no NotifyDataErrorInfo, so setting it does not
    /// validate it; it is checked only through explicit ValidateProperty or ValidateAll calls.
    /// </summary>
    [ObservableProperty]
    [CustomValidation(typeof(NetworkPageViewModel), nameof(ValidateSecondaryDnsServer))]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    private string _secondaryDnsServer;

    [RegexBasedInputValidation(RegexValidationType.PublicKey)]
    [ObservableProperty]
    private string _serverPublicKey;

    [ObservableProperty]
    private string _staticIpAddressHelperText;

    [ObservableProperty]
    private string _networkMaskHelperText;

    [ObservableProperty]
    private string _defaultGatewayHelperText;

    [ObservableProperty]
    private string _preferredDnsServerHelperText;

    /// <summary>
    /// Starts as the Required text because the serial number starts empty, matching what
    /// OnSerialNumberChanged would set for an empty value.
    /// </summary>
    [ObservableProperty]
    private string _serialNumberHelperText = CommonStrings.Required;

    /// <summary>
    /// The setter stores the caller's list reference as given rather than copying it.
    /// </summary>
    private List<Guid> _attachedOnlineModuleIds = new();

    public NetworkPageViewModel(
        IDebouncerFactory debouncerFactory,
        IMessenger messenger)
        : base(debouncerFactory)
    {
        _messenger = messenger;
    }

    public override DeviceType Type
    {
        get => deviceType;
        init => deviceType = value;
    }

    public List<Guid> AttachedOnlineModuleIds
    {
        get => _attachedOnlineModuleIds;
        set => _attachedOnlineModuleIds = value;
    }

    /// <summary>
    /// Returns the update time's offset from midnight, with any fractional seconds dropped by the
    /// int cast. For example, 02:30 gives 9000 and a null time gives 0; the date part is ignored.
    /// </summary>
    public int UpdateTimeFromMidnightInSeconds
    {
        get
        {
            var updateTime = SoftwareUpdateTime;

            var timeSpan = updateTime?.TimeOfDay;

            return (int?)timeSpan?.TotalSeconds ?? 0;
        }
    }

    /// <summary>
    /// The field is required only when DNS is set manually. A non-empty value must be IPv4 in
    /// either mode, so a stale bad entry still fails while DNS is automatic.
    /// </summary>
    public static ValidationResult ValidatePreferredDnsServer(
        string value,
        ValidationContext context)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return ((NetworkPageViewModel)context.ObjectInstance).IsDoNotObtainDnsServerAddressAutomaticallySelected
                ? new ValidationResult(CommonStrings.Required, new[] { nameof(PreferredDnsServer) })
                : ValidationResult.Success;
        }

        return NetworkAddressValidations.IsValidIPv4Address(value)
            ? ValidationResult.Success
            : new ValidationResult(CommonStrings.UseIPAddressFormat, new[] { nameof(PreferredDnsServer) });
    }

    /// <summary>
    /// This field is always optional. A value is format-checked only when DNS is set manually; in
    /// automatic mode any text passes.
    /// </summary>
    public static ValidationResult ValidateSecondaryDnsServer(
        string value,
        ValidationContext context)
    {
        if (!((NetworkPageViewModel)context.ObjectInstance).IsDoNotObtainDnsServerAddressAutomaticallySelected ||
            string.IsNullOrWhiteSpace(value))
        {
            return ValidationResult.Success;
        }

        return NetworkAddressValidations.IsValidIPv4Address(value)
            ? ValidationResult.Success
            : new ValidationResult(CommonStrings.UseIPAddressFormat, new[] { nameof(SecondaryDnsServer) });
    }

    /// <summary>
    /// In DHCP mode the value is skipped entirely. Otherwise an empty value fails as Required
    /// before any IPv4 check; ValidateDefaultGateway below follows the same order.
    /// </summary>
    public static ValidationResult ValidateStaticIpAddress(
        string value,
        ValidationContext context)
    {
        if (!((NetworkPageViewModel)context.ObjectInstance).IsDoNotUseDhcpSelected)
        {
            return ValidationResult.Success;
        }

        if (string.IsNullOrWhiteSpace(value))
        {
            return new ValidationResult(CommonStrings.Required, new[] { nameof(StaticIpAddress) });
        }

        return NetworkAddressValidations.IsValidIPv4Address(value)
            ? ValidationResult.Success
            : new ValidationResult(CommonStrings.UseIPAddressFormat, new[] { nameof(StaticIpAddress) });
    }

    public static ValidationResult ValidateDefaultGateway(
        string value,
        ValidationContext context)
    {
        if (!((NetworkPageViewModel)context.ObjectInstance).IsDoNotUseDhcpSelected)
        {
            return ValidationResult.Success;
        }

        if (string.IsNullOrWhiteSpace(value))
        {
            return new ValidationResult(CommonStrings.Required, new[] { nameof(DefaultGateway) });
        }

        return NetworkAddressValidations.IsValidIPv4Address(value)
            ? ValidationResult.Success
            : new ValidationResult(CommonStrings.UseIPAddressFormat, new[] { nameof(DefaultGateway) });
    }

    /// <summary>
    /// Follows the same order as the static IP check but tests subnet-mask format and uses its own
    /// error text.
    /// </summary>
    public static ValidationResult ValidateNetworkMask(
        string value,
        ValidationContext context)
    {
        if (!((NetworkPageViewModel)context.ObjectInstance).IsDoNotUseDhcpSelected)
        {
            return ValidationResult.Success;
        }

        if (string.IsNullOrWhiteSpace(value))
        {
            return new ValidationResult(CommonStrings.Required, new[] { nameof(NetworkMask) });
        }

        return NetworkAddressValidations.IsValidSubnetMask(value)
            ? ValidationResult.Success
            : new ValidationResult(CommonStrings.UseNetworkMaskFormat, new[] { nameof(NetworkMask) });
    }

    /// <summary>
    /// Takes only the value, with no ValidationContext, so it does not depend on other fields. Its
    /// results carry no member names.
    /// </summary>
    public static ValidationResult? IsValidSerialNumber(string serialNumber)
    {
        if (string.IsNullOrWhiteSpace(serialNumber))
        {
            return new ValidationResult(CommonStrings.Required);
        }

        return DeviceSerialNumberValidations.IsValidSerialNumber(serialNumber)
            ? ValidationResult.Success
            : new ValidationResult(DevicesStrings.SerialNumberValidationError);
    }

    /// <summary>
    /// Does nothing, and sends no message, when deviceInformation is null or its module information
    /// is not a NetworkModuleDescriptor.
    /// </summary>
    public override void Initialize(DeviceInformation? deviceInformation, bool isNew)
    {
        switch (deviceInformation?.NetworkModuleInformation)
        {
            case NetworkModuleDescriptor networkModule:
                var premiseId = deviceInformation.PremiseId;

                Name = deviceInformation.Name;
                // A new device starts with a blank serial number instead of the one read from the
                // module.
                SerialNumber = isNew ? string.Empty : networkModule.GetName();
                SetTimeZoneAsSelected(deviceInformation.TimeZone);
                SelectedPremise = Premises.SingleOrDefault(x => x.Id == premiseId);
                // GetSize() is treated as seconds after midnight, so a value of 3600 gives 01:00
                // today.
                SoftwareUpdateTime = DateTime.Today.AddSeconds(networkModule.GetSize());

                // The stored values mean the opposite of the checkboxes, so both are negated.
                // These flags are set before the address fields, so the change handlers validate
                // whatever address values are present at that moment.
                IsDoNotUseDhcpSelected = !networkModule.GetIsEnabled();
                IsDoNotObtainDnsServerAddressAutomaticallySelected = !networkModule.GetIsActive();

                var networkModulePinningMode = networkModule.GetPinningMode();

                // All mode flags are cleared first, then only the flag for the stored mode is set.
                IsPublicKeyPinningAndDomainNameVerificationSelected = false;
                IsPublicKeyPinningSelected = false;
                IsDomainNameVerificationSelected = false;
                IsNoServerVerificationSelected = false;

                switch (networkModulePinningMode)
                {
                    case NetworkModulePinningMode.None:
                        IsNoServerVerificationSelected = true;
                        break;

                    case NetworkModulePinningMode.DomainCheck:
                        IsDomainNameVerificationSelected = true;
                        break;

                    // Only the two public-key modes load ServerPublicKey; in the other modes the
                    // field keeps whatever it already held.
                    case NetworkModulePinningMode.PublicKeyCheck:
                        IsPublicKeyPinningSelected = true;
                        ServerPublicKey = networkModule.GetLabel();
                        break;

                    case NetworkModulePinningMode.PublicKeyAndDomainCheck:
                        IsPublicKeyPinningAndDomainNameVerificationSelected = true;
                        ServerPublicKey = networkModule.GetLabel();
                        break;
                    default:
                        // A pinning mode outside the four handled values aborts initialization
                        // partway, after the flags were cleared and before the addresses are
                        // loaded.
                        throw new ArgumentOutOfRangeException();
                }

                StaticIpAddress = networkModule.GetTag();
                DefaultGateway = networkModule.GetAddress();
                NetworkMask = networkModule.GetHost();
                PreferredDnsServer = networkModule.GetUrl();
                SecondaryDnsServer = networkModule.GetCategory();

                break;

            default:
                return;
        }

        // Reached only through the descriptor branch, because the default case returns early.
        _messenger.Send(new NetworkModuleInitializedMessage(deviceInformation.Id));
    }

    /// <summary>
    /// The base result is discarded, and the return value is recomputed from HasErrors after errors
    /// are cleared. Blocklist-group errors are always cleared. Errors on static-address fields are
    /// cleared in DHCP mode, and the preferred DNS error in automatic DNS mode, so stale messages
    /// on hidden fields do not block saving.
    /// </summary>
    public override bool ValidateAll(bool highlightErrors = false, bool preserveExistingErrors = false)
    {
        base.ValidateAll(highlightErrors, preserveExistingErrors);

        ClearErrors(nameof(SelectedBlocklistGroup));

        if (!IsDoNotUseDhcpSelected)
        {
            ClearErrors(nameof(StaticIpAddress));
            ClearErrors(nameof(NetworkMask));
            ClearErrors(nameof(DefaultGateway));
        }

        if (!IsDoNotObtainDnsServerAddressAutomaticallySelected)
        {
            ClearErrors(nameof(PreferredDnsServer));
        }

        return !HasErrors;
    }

    /// <summary>
    /// Any other page type becomes null through the `as` cast and compares unequal.
    /// </summary>
    public override bool Equals(DevicePageViewModel? other) => Equals(other as NetworkPageViewModel);

    /// <summary>
    /// Checks the flags from strongest to weakest, so if several are set the combined check wins.
    /// If none is set, the result is None.
    /// </summary>
    public NetworkModulePinningMode GetNetworkModulePinningMode()
    {
        if (IsPublicKeyPinningAndDomainNameVerificationSelected)
        {
            return NetworkModulePinningMode.PublicKeyAndDomainCheck;
        }

        if (IsPublicKeyPinningSelected)
        {
            return NetworkModulePinningMode.PublicKeyCheck;
        }

        if (IsDomainNameVerificationSelected)
        {
            return NetworkModulePinningMode.DomainCheck;
        }

        return NetworkModulePinningMode.None;
    }

    /// <summary>
    /// Compares the visibility flags, helper-free inputs and base state; helper texts and
    /// AttachedOnlineModuleIds are not included.
    /// </summary>
    public bool Equals(NetworkPageViewModel? other)
    {
        if (other == null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return IsDoNotUseDhcpSelected == other.IsDoNotUseDhcpSelected
               && IsDoNotObtainDnsServerAddressAutomaticallySelected == other.IsDoNotObtainDnsServerAddressAutomaticallySelected
               && AreIpFieldVisible == other.AreIpFieldVisible
               && AreDnsServerFieldsVisible == other.AreDnsServerFieldsVisible
               && IsPublicKeyPinningAndDomainNameVerificationSelected == other.IsPublicKeyPinningAndDomainNameVerificationSelected
               && IsPublicKeyPinningSelected == other.IsPublicKeyPinningSelected
               && IsDomainNameVerificationSelected == other.IsDomainNameVerificationSelected
               && IsNoServerVerificationSelected == other.IsNoServerVerificationSelected
               && StaticIpAddress == other.StaticIpAddress
               && DefaultGateway == other.DefaultGateway
               && NetworkMask == other.NetworkMask
               && PreferredDnsServer == other.PreferredDnsServer
               && SecondaryDnsServer == other.SecondaryDnsServer
               && ServerPublicKey == other.ServerPublicKey
               && SoftwareUpdateTime == other.SoftwareUpdateTime
               && SerialNumber == other.SerialNumber
               && base.Equals(other);
    }

    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);

        // Changes made while initializing or busy, and changes to the listed bookkeeping
        // properties, are ignored so they do not mark the page as updated.
        if (Initializing
            || IsBusy
            || e.PropertyName == nameof(IsBusy)
            || e.PropertyName == nameof(LockAdditionalFieldsButtonText)
            || e.PropertyName == nameof(ShowLockAdditionalFields)
            || e.PropertyName == nameof(HasErrors))
        {
            return;
        }

        // A null Name is sent as an empty string.
        var name = Name ?? string.Empty;

        InvokeSetPageStatusUpdatedEvent(false, name);
    }

    /// <summary>
    /// The field visibility mirrors the flag. When switching to static addressing, non-empty fields
    /// are revalidated because their validators now apply. Empty fields are left alone so no
    /// Required error appears the moment the box is ticked. Switching back does not clear errors
    /// here; ValidateAll does that.
    /// </summary>
    partial void OnIsDoNotUseDhcpSelectedChanged(bool value)
    {
        switch (value)
        {
            case true:
                AreIpFieldVisible = value;

                if (!string.IsNullOrEmpty(StaticIpAddress))
                {
                    ValidateProperty(StaticIpAddress, nameof(StaticIpAddress));
                }

                if (!string.IsNullOrEmpty(NetworkMask))
                {
                    ValidateProperty(NetworkMask, nameof(NetworkMask));
                }

                if (!string.IsNullOrEmpty(DefaultGateway))
                {
                    ValidateProperty(DefaultGateway, nameof(DefaultGateway));
                }

                break;

            case false:
                AreIpFieldVisible = value;
                break;
        }
    }

    /// <summary>
    /// Works the same way as the DHCP handler for the two DNS fields. Errors are revalidated only
    /// when manual DNS is turned on.
    /// </summary>
    partial void OnIsDoNotObtainDnsServerAddressAutomaticallySelectedChanged(bool value)
    {
        switch (value)
        {
            case true:
                AreDnsServerFieldsVisible = value;

                if (!string.IsNullOrEmpty(PreferredDnsServer))
                {
                    ValidateProperty(PreferredDnsServer, nameof(PreferredDnsServer));
                }

                if (!string.IsNullOrEmpty(SecondaryDnsServer))
                {
                    ValidateProperty(SecondaryDnsServer, nameof(SecondaryDnsServer));
                }

                break;

            case false:
                AreDnsServerFieldsVisible = value;
                break;
        }
    }

    /// <summary>
    /// An empty or whitespace value shows the Required hint, and any other value clears it. The
    /// three handlers below do the same for their fields.
    /// </summary>
    partial void OnStaticIpAddressChanged(string? value) =>
        StaticIpAddressHelperText = !string.IsNullOrWhiteSpace(value) ? string.Empty : CommonStrings.Required;

    partial void OnDefaultGatewayChanged(string? value) =>
        DefaultGatewayHelperText = !string.IsNullOrWhiteSpace(value) ? string.Empty : CommonStrings.Required;

    partial void OnNetworkMaskChanged(string? value) =>
        NetworkMaskHelperText = !string.IsNullOrWhiteSpace(value) ? string.Empty : CommonStrings.Required;

    partial void OnPreferredDnsServerChanged(string? value) =>
        PreferredDnsServerHelperText = !string.IsNullOrWhiteSpace(value) ? string.Empty : CommonStrings.Required;

    /// <summary>
    /// Once a serial number is entered, the hint warns that it cannot be changed after programming.
    /// </summary>
    partial void OnSerialNumberChanged(string value)
    {
        SerialNumberHelperText = !string.IsNullOrWhiteSpace(value)
            ? DevicesStrings.CannotBeChangedAfterProgramming
            : CommonStrings.Required;

        // This update is raised with an empty name, in addition to any update OnPropertyChanged
        // raises for the same change.
        InvokeSetPageStatusUpdatedEvent(false, string.Empty);
    }
}
