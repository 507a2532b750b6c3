/*
 * Drives the step where a user confirms SMS multi-factor registration with a code. The confirm
 * command validates the entered code and sends it to the authentication provider for verification.
 * If verification does not fail, it sets SMS as the MFA preference and returns to the login screen
 * with a snackbar. The resend command requests a new code, but only when a phone number is set.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using dalbeNia.wpf.IxneZo.Login.Common;
using MaterialDesignThemes.Wpf;
using JaldaTra.Domain.Identity;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.Login.MFA.Register
{

    public partial class ConfirmMfaRegistrationViewModel : LoginObservableValidatorBase
    {

        /// <summary>
        /// Required field; each change raises CanExecuteChanged on ConfirmSmsMfaCommand.
        /// </summary>
        [ObservableProperty]
        [NotifyCanExecuteChangedFor(nameof(ConfirmSmsMfaCommand))]
        [CustomRequired("Validation_Required")]
        private string _mfaCode;

        [ObservableProperty]
        private string _smsMfaPhoneNumber;

        [ObservableProperty]
        private string _smsMfaPhoneNumberDestination;

        public ConfirmMfaRegistrationViewModel(ICognitoAuthService authenticationProvider, IMessageService messageService, ISharedLoginDataService sharedLoginDataService, ISnackbarMessageQueue snackbarMessageQueue, IDispatcherHelper dispatcherHelper, ILocalizationService localizationService)
            : base(authenticationProvider, messageService, sharedLoginDataService, snackbarMessageQueue, dispatcherHelper, localizationService)
        {
        }

        [RelayCommand]
        protected virtual async Task ConfirmSmsMfaAsync()
        {
            // Hides any snackbar left from an earlier attempt before this one runs.
            this.InvokeCloseSnackbarMessageEvent();

            // The null check also stops a code that was never entered.
            if (!this.ValidateAll(false, false) || this.MfaCode == null)
            {
                return;
            }

            JaldaTra.Domain.Identity.AuthenticationResponse? authenticationResponse = await this.AuthenticationProvider.SendVerifyUserAttributeRequestAsync(this.MfaCode);

            // Only an explicit unsuccessful response stops here; a null response carries on as
            // success.
            if (authenticationResponse != null && !authenticationResponse.IsSuccessful)
            {
                this.HandleAuthenticationResult(authenticationResponse);
                return;
            }

            // Sets false flags for email and software-token MFA and true flags for SMS.
            await this.AuthenticationProvider.SetMfaPreference(new MfaConfiguration(new MfaEmailConfiguration(false, false), new MfaSoftwareTokenConfiguration(false, false), new MfaSmsConfiguration(true, true)));

            this.InvokeSnackbarMessageEvent(LoginStrings.SignUpCompletedLogInToProceed, UserInterfaceConstants.DefaultSnackbarDuration);
            this.InvokeChangeScreenStateEvent(LoginScreenStates.Login, false);
        }

        [RelayCommand]
        protected virtual async Task ResendMfaConfirmationCodeAsync()
        {
            // The number is only a guard here; it is not passed to the resend call.
            if (this.SmsMfaPhoneNumber == null)
            {
                return;
            }

            await this.AuthenticationProvider.ResendVerificationCodeAsync();

            // Shown once the resend call completes; no result is checked.
            this.InvokeSnackbarMessageEvent(LoginStrings.CodeSentSuccessfully, UserInterfaceConstants.DefaultSnackbarDuration);
        }

    }

}
