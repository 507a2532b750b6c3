using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using dalbeNia.wpf.IxneZo.Login.Common;
using MaterialDesignThemes.Wpf;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Presentation;
using System;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.Login.Signup
{
    /// <summary>
    /// ViewModel for new user to signup confirm
    /// </summary>
    public partial class ConfirmSignupViewModel : LoginObservableValidatorBase
    {
        #region Localization
        /// <summary>
        /// Update localization text of view-model from resources
        /// </summary>
        public override void UpdateLocalization()
        {
            // Also rebuilt in OnUsernameUpdated, because the language and the username can change
            // independently. A null CurrentUsername formats as an empty string here.
            SmsChallengeInfoText = string.Format(LoginStrings.SmsChallengeInfoText, CurrentUsername);
            FinishButtonText = CommonStrings.Finish;
            base.UpdateLocalization();
        }
        #endregion
        #region Interaction Events
        /// <summary>
        /// Event that is triggered when username is available in parent
        /// </summary>
        public override void OnUsernameUpdated()
        {
            // Keeps the info text in step with the username without waiting for a language change.
            SmsChallengeInfoText = string.Format(LoginStrings.SmsChallengeInfoText, CurrentUsername);
            base.OnUsernameUpdated();
        }
        #endregion
        #region Relay Commands
        /// <summary>
        /// Task is called when resend confirmation code button is clicked. The task resends confirmation code asynchronously
        /// </summary>
        [RelayCommand]
        protected virtual async Task ResendConfirmationCodeAsync()
        {
            // Shown with int.MaxValue so it stays until the resend finishes and a close event
            // below removes it.
            InvokeSnackbarMessageEvent(LoginStrings.ResendingCode, int.MaxValue);

            try
            {
                await AuthenticationProvider.ResendConfirmationCode(CurrentSelectedRegion.CognitoEnvironment, CurrentUsername);

                InvokeCloseSnackbarMessageEvent();
            }
            catch (CognitoException ex)
            {
                InvokeCloseSnackbarMessageEvent();
                MessageService.ShowError(ex.Message, string.Empty);
            }
        }

        /// <summary>
        /// Task is called when confirm button is clicked. The task validates confirmation code asynchronously
        /// </summary>
        [RelayCommand]
        protected virtual async Task ConfirmSignupAsync()
        {
            // A duration of int.MaxValue keeps this message up until another snackbar message
            // replaces it or it is closed.
            InvokeSnackbarMessageEvent(LoginStrings.VerifyingPleaseWait, int.MaxValue);

            //Try to validate user input first so we can check for empty fields
            if (ValidateAll() &&
                CurrentUsername != null &&
                CurrentPassword != null &&
                CurrentSelectedRegion != null)
            {
                // Confirmation runs before login, and the login reuses the password held in
                // CurrentPassword from the signup step, so the user does not enter it again.
                try
                {
                    //Confirm signup using provided confirmation code
                    await AuthenticationProvider.ConfirmSignUpAsync(CurrentSelectedRegion.CognitoEnvironment,
                        ConfirmationCode, CurrentUsername);

                    //And login
                    var response = await AuthenticationProvider.SignInWithPassword(CurrentSelectedRegion.CognitoEnvironment,
                        CurrentUsername, CurrentPassword);

                    // Checked after LoginAsync so the decision reflects the response of the
                    // sign-in that just completed.
                    if (!AuthenticationProvider.IsMfaEnabled())
                    {
                        InvokeChangeScreenStateEvent(LoginScreenStates.RegisterMfa);
                    }
                    else
                    {
                        // The message is raised before switching to the login screen so it is
                        // queued when that screen appears.
                        InvokeSnackbarMessageEvent(LoginStrings.SignUpCompletedLogInToProceed, null);
                        InvokeChangeScreenStateEvent(LoginScreenStates.Login);
                    }
                }
                catch (CognitoException ex)
                {
                    // Only the exact "CodeMismatch" message counts as a wrong code. It gets a
                    // snackbar so the user can retype and retry, while any other Cognito error
                    // opens an error dialog.
                    if (ex.Message == "CodeMismatch")
                    {
                        InvokeSnackbarMessageEvent(LoginStrings.IncorrectConfirmationCode, null);
                    }
                    else
                    {
                        InvokeCloseSnackbarMessageEvent();
                        MessageService.ShowError(ex.Message, string.Empty);
                    }
                }
            }
            else
            {
                InvokeCloseSnackbarMessageEvent();
            }
        }
        #endregion
        #region Observable Properties
        /// <summary>
        /// Variable that controls if sign up confirm group box is displayed or not
        /// </summary>
        [ObservableProperty]
        private bool _isSignupConfirmVisible;

        /// <summary>
        /// Confirmation code provided from cognito service
        /// </summary>
        [NotifyCanExecuteChangedFor(nameof(ConfirmSignupCommand))]
        [CustomRequired("Validation_Required")]
        [NotifyDataErrorInfo]
        [ObservableProperty]
        private string _confirmationCode = string.Empty;

        /// <summary>
        /// Variable that controls user instruction info that display extra information about sign-up confirm process
        /// </summary>
        [ObservableProperty]
        private string _smsChallengeInfoText;

        /// <summary>
        /// Finish create new account button text
        /// </summary>
        [ObservableProperty]
        private string _finishButtonText = CommonStrings.Finish;
        #endregion

        public ConfirmSignupViewModel(ICognitoAuthService authenticationProvider,
            IMessageService messageService,
            ISharedLoginDataService sharedLoginDataService,
            ISnackbarMessageQueue snackbarMessageQueue,
            IDispatcherHelper dispatcherHelper,
            ILocalizationService localizationService)
            : base(authenticationProvider, messageService, sharedLoginDataService, snackbarMessageQueue, dispatcherHelper, localizationService)
        {

        }
    }
}
