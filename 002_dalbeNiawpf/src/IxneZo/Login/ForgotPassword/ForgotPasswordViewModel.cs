/*
 * View model for the forgot-password screen: it checks that a region is chosen, asks the
 * authentication service to start a password reset for the current username, and on success moves
 * the login screen to the confirm step. Choosing a region also sets the base class's
 * CurrentRegion. If the reset request throws IxneZoRestException, its message is shown as a
 * snackbar instead. Cancel goes back to the login screen.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MaterialDesignThemes.Wpf;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using dalbeNia.wpf.IxneZo.Login.Common;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.Login.ForgotPassword
{
    public partial class ForgotPasswordViewModel : LoginObservableValidatorBase
    {
        #region Properties

        /// <summary>
        /// Required field whose errors are reported through data-error notification, so
        /// ForgotPassword stops when no region is chosen.
        /// </summary>
        [ObservableProperty]
        [NotifyDataErrorInfo]
        [CustomRequired("Validation_Required")]
        private IRegionItemViewModel? _forgotPasswordSelectedRegion;

        [ObservableProperty]
        private string _forgotPasswordEmailGuideText = LoginStrings.ForgotPasswordEmailGuide;

        #endregion

        #region Constructors

        public ForgotPasswordViewModel(ICognitoAuthService authenticationProvider, IMessageService messageService, ILocalizationService localizationService, ISharedLoginDataService sharedLoginDataService, ISnackbarMessageQueue snackbarMessageQueue, IDispatcherHelper dispatcherHelper) : base(authenticationProvider, messageService, sharedLoginDataService, snackbarMessageQueue, dispatcherHelper, localizationService)
        {
        }

        #endregion

        #region Methods

        public override void UpdateLocalization()
        {
            // Read again from the resource so the guide text follows a language switch, before the
            // base refreshes its own strings.
            ForgotPasswordEmailGuideText = LoginStrings.ForgotPasswordEmailGuide;
            base.UpdateLocalization();
        }

        partial void OnForgotPasswordSelectedRegionChanged(IRegionItemViewModel? value)
        {
            // Generated change hook that keeps the base class's CurrentRegion in step with the
            // selection.
            CurrentRegion = value;
        }

        [RelayCommand]
        private async Task ForgotPassword()
        {
            if (ValidateAll(false, false) == false)
            {
                return;
            }

            // A null username ends the command with no message.
            if (CurrentUsername == null)
            {
                return;
            }

            try
            {
                await AuthenticationProvider.RequestPasswordReset(CurrentUsername, CurrentSelectedRegion.CognitoEnvironment);
                // Reached only when the reset request did not throw, so the confirm screen opens
                // only after a successful request.
                InvokeChangeScreenStateEvent(LoginScreenStates.ConfirmForgotPassword, false);
            }
            catch (JaldaTra.Domain.Common.Exceptions.IxneZoRestException e)
            {
                // Only IxneZoRestException is caught here, and any other exception propagates.
                InvokeSnackbarMessageEvent(e.Message, null);
            }
            finally
            {
                InvokeCloseSnackbarMessageEvent();
            }
        }

        [RelayCommand]
        private void CancelForgotPassword()
        {
            InvokeChangeScreenStateEvent(LoginScreenStates.Login, false);
        }

        #endregion
    }
}
