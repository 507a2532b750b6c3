/*
 * View model for the SMS multi-factor registration screen: it holds a phone number checked by
 * validation attributes and, on the register command, sends that number to the authentication
 * provider. The string the provider returns is raised through SmsPhoneNumberDestinationChanged,
 * then the snackbar is closed and the screen moves to the SMS confirmation state. Every edit of
 * the number is also forwarded through SmsPhoneNumberChanged.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using dalbeNia.wpf.IxneZo.Login.Common;
using MaterialDesignThemes.Wpf;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using System;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.Login.MFA.Register;

public partial class SmsMfaRegistrationViewModel : LoginObservableValidatorBase
{
    #region Constructors

    public SmsMfaRegistrationViewModel(ICognitoAuthService authenticationProvider, IMessageService messageService, ISharedLoginDataService sharedLoginDataService, ISnackbarMessageQueue snackbarMessageQueue, IDispatcherHelper dispatcherHelper, ILocalizationService localizationService)
        : base(authenticationProvider, messageService, sharedLoginDataService, snackbarMessageQueue, dispatcherHelper, localizationService)
    {
    }

    #endregion Constructors

    #region Public methods

    public override void UpdateLocalization()
    {
        // Rereads the hint from the shared strings so it follows a language change, then lets the
        // base class update the rest.
        PhoneNumberHintText = SharedStrings.PhoneNumber;

        base.UpdateLocalization();
    }

    #endregion Public methods

    #region Commands

    [RelayCommand]
    protected virtual async Task RegisterSmsMfaAsync()
    {
        // Any validation failure ends the command before the provider is called.
        if (!ValidateAll(false, false))
        {
            return;
        }

        // Spaces are stripped first, so "+1 555 0100" is sent as "+15550100".
        var setupAccessToken = await AuthenticationProvider.SendUpdateUserAttributesRequestAsync(SmsMfaPhoneNumber.Replace(" ", ""));

        // Listeners receive the returned string before the screen switches state.
        SmsPhoneNumberDestinationChanged?.Invoke(this, setupAccessToken);
        InvokeCloseSnackbarMessageEvent();
        InvokeChangeScreenStateEvent(LoginScreenStates.RegisterSmsMfaConfirm);
    }

    #endregion Commands

    public event EventHandler<string>? SmsPhoneNumberDestinationChanged;
    public event EventHandler<string>? SmsPhoneNumberChanged;

    /// <summary>
    /// Gets or sets the sms multi factor authentication phone number.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(RegisterSmsMfaCommand))]
    [NotifyDataErrorInfo]
    [CustomPhone]
    [CustomRequired("Validation_Required")]
    private string _smsMfaPhoneNumber = string.Empty;

    /// <summary>
    /// Toolkit-generated hook run after each change; the raw value, spaces included, is forwarded.
    /// </summary>
    partial void OnSmsMfaPhoneNumberChanged(string value)
    {
        SmsPhoneNumberChanged?.Invoke(this, value);
    }

    /// <summary>
    /// Gets or sets the phone number hint text.
    /// </summary>
    [ObservableProperty]
    private string _phoneNumberHintText = SharedStrings.PhoneNumber;
}
