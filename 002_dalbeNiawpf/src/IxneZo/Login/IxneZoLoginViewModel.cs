/*
 * Drives the login window's flow: it relays events from the child screens, switches the language,
 * runs bootstrapping after sign-in and saves or clears the remembered login data. Each child view
 * model from RegisterViewModel reports authentication responses, snackbar requests and screen
 * changes to this class through events. Any authentication response, from a child screen or from
 * SSO, goes to HandleLoginOperations. That method runs the bootstrap loop on a background worker
 * and then hands the response to HandleAuthenticationResultAsync. The IsClosing and IsKeyUpload
 * flags are written by other code and read on the worker thread to stop the loop.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Login.Common;
using dalbeNia.wpf.IxneZo.Messages;
using JaldaTra.Application.Common;
using JaldaTra.Domain.Identity;
using JaldaTra.Shared;
using System.ComponentModel;
using System.Windows;

namespace dalbeNia.wpf.IxneZo.Login
{
    public partial class IxneZoLoginViewModel : LoginObservableValidatorBase
    {
        private void LoginControlViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The cases use nameof on this class's own properties, so they match only because
            // LoginControlViewModel raises changes under the same names; every other property
            // change is ignored.
            switch (e.PropertyName)
            {
                case nameof(IsRememberMeEnabled):
                    IsRememberMeEnabled = LoginControlViewModel.IsRememberMeEnabled;
                    break;
                case nameof(IsSsoLoginEnabled):
                    IsSsoLoginEnabled = LoginControlViewModel.IsSsoLoginEnabled;
                    break;
            }
        }

        private async void OnUpdateAvailable(object? sender, string e)
        {
            _updateProvider.StatusChanged -= OnUpdateAvailable;
        }

        /// <summary>
        /// The toolkit generates a LanguageSelectedCommand from this method for the view to bind
        /// to.
        /// </summary>
        [RelayCommand]
        private void LanguageSelected(Language value)
        {
            SelectedLanguage = value;
            LocalizationService.SetLanguage(value);
            // Only the language code is stored, so the choice is kept for the next start.
            _rememberMeService.SetLanguage(value.LanguageCode);
               
            _messenger.Send<LanguageChangedMessage>(new LanguageChangedMessage(value));

            // Validation errors are cleared on every child screen, so no error text from before
            // the language switch stays visible.
            LoginControlViewModel.ClearErrors();
            ForgotPasswordViewModel.ClearErrors();
            ConfirmMfaViewModel.ClearErrors();
            CustomerSystemSelectionViewModel.ClearErrors();
            ConfirmForgotPasswordViewModel.ClearErrors();
            ConfirmMfaRegistrationViewModel.ClearErrors();
            MfaRegistrationViewModel.ClearErrors();
            SmsMfaRegistrationViewModel.ClearErrors();
            SoftwareTokenMfaRegistrationViewModel.ClearErrors();
            ConfirmSignupViewModel.ClearErrors();
            SignupViewModel.ClearErrors();

            // Rebuilt after the switch so that the LoginStrings.Version prefix is read again in
            // the new language.
            VersionLabel = $"{LoginStrings.Version} {_buildInfoProvider.GetBuildInfo()}";
        }

        private void OnShowSnackBarMessage(object recipient, ShowSnackbarMessage message)
        {
            IsSnackbarActive = true;
            SnackbarMessage = message.Message;
        }

        private async void OnSsoAuthenticationCompleted(object message)
        {
            // Any message that is not an AuthenticationResponse is ignored.
            if (message is not AuthenticationResponse authenticationResponse)
            {
                return;
            }

            // Handled as the responses of the other sign-in steps are.
            await HandleLoginOperations(authenticationResponse);
        }

        /// <summary>
        /// Set while the window closes; stops the bootstrapping loop.
        /// </summary>
        public bool IsClosing { get; set; }

        /// <summary>
        /// Set while a key upload runs; stops the bootstrapping loop.
        /// </summary>
        public bool IsKeyUpload { get; set; }

        private async Task HandleLoginOperations(AuthenticationResponse response)
        {
            // DoWork runs on a thread-pool thread, and RunWorkerCompleted is raised back on the
            // thread that called RunWorkerAsync when that thread has a synchronization context.
            BackgroundWorker bwCloseApplication = new BackgroundWorker();

            bwCloseApplication.DoWork += (o, e) =>
            {
                SetProgressBarVisible(true);
                bool shouldFinish;

                // PerformBootstrapingProcess is called until it returns true. For example, false,
                // false, true gives three calls; a false result while IsClosing or IsKeyUpload is
                // set ends the loop early.
                do
                {
                    shouldFinish = BootstrapperViewModel.PerformBootstrapingProcess();

                    if (!shouldFinish && IsClosing)
                    {
                        break;
                    }

                    if (!shouldFinish && IsKeyUpload)
                    {
                        break;
                    }

                } while (!shouldFinish);
            };
            // This is raised even if DoWork throws. The sign-in result is then handled: errors and
            // MFA steps are shown, otherwise the customer systems are loaded and the login finishes.
            bwCloseApplication.RunWorkerCompleted += async (o, e) => { await HandleAuthenticationResultAsync(response); };
            // Returns as soon as the worker starts, so a caller's await does not wait for
            // bootstrapping or for the result handling.
            bwCloseApplication.RunWorkerAsync();
        }

        private bool OnLoginFinished()
        {
            // Read before anything is saved, so the settings this screen does not edit (the
            // dismissed help banner and the environment map) are carried over into the new record.
            var storedRememberMe = _rememberMeService.LoadRememberMe();

            // With remember-me on, the loaded record is updated and saved. Empty strings stand in
            // for a missing user name or region.
            if (IsRememberMeEnabled)
            {
                storedRememberMe.RememberMe = IsRememberMeEnabled;
                storedRememberMe.SsoLogin = IsSsoLoginEnabled;
                storedRememberMe.UserName = CurrentUsername ?? string.Empty;
                storedRememberMe.Region = CurrentSelectedRegion?.Name ?? string.Empty;
                // Falls back to the first known language. First throws if the language catalog
                // returns none.
                storedRememberMe.LanguageCode = SelectedLanguage?.LanguageCode ?? _languageService.GetLanguages().First().LanguageCode;
                _rememberMeService.SaveRememberMe(storedRememberMe);
            }
            else
            {
                // With remember-me off, the stored data is cleared instead, passing the current
                // SSO setting along.
                ClearRememberMeData(IsSsoLoginEnabled);
            }

            LoginFinished?.Invoke(this, EventArgs.Empty);
            // Always returns true once LoginFinished has been raised.
            return true;
        }

        [RelayCommand]
        private void CopyVersionInfo()
        {
            // Production builds do nothing, so the build info is copied only in non-production
            // builds.
            if (JaldaTra.Shared.VersionInfo.IsProductionBuild)
            {
                return;
            }

            Clipboard.SetText(_buildInfoProvider.GetBuildInfo());
        }

        /// <summary>
        /// Resolves a child view model and wires its five events to this class.
        /// </summary>
        private T RegisterViewModel<T>()
            where T : LoginObservableValidatorBase
        {
            // Throws before resolving if no locator has been set.
            if (_viewModelLocator == null)
            {
                throw new InvalidOperationException("ViewModelLocator is not set");
            }

            var result = _viewModelLocator.Resolve<T>();

            // Removing each handler before adding it keeps it attached once, even if the locator
            // returns an instance it has returned before.
            result.ChangeScreenStateEvent -= OnChangeScreenStateHandler;
            result.AuthenticationResponseEvent -= AuthenticationResponseEventReceived;
            result.SnackbarMessageEvent -= OnSnackbarMessageEvent;
            result.CloseSnackbarMessageEvent -= OnCloseSnackBarMessageEvent;
            result.ClearRememberMeDataEvent -= OnClearRememberMeDataEvent;

            result.ChangeScreenStateEvent += OnChangeScreenStateHandler;
            result.AuthenticationResponseEvent += AuthenticationResponseEventReceived;
            result.SnackbarMessageEvent += OnSnackbarMessageEvent;
            result.CloseSnackbarMessageEvent += OnCloseSnackBarMessageEvent;
            result.ClearRememberMeDataEvent += OnClearRememberMeDataEvent;

            return result;
        }

        private void OnCloseSnackBarMessageEvent(object? sender, EventArgs? e)
        {
            CloseSnackbar();
        }

        private void OnSnackbarMessageEvent(object? sender, SnackbarMessageEventArgs args)
        {
            
            // A null duration uses the overload without one; otherwise the value, for example 3,
            // is passed as 3.0.
            if (args.GetDuration() is null)
            {
                ShowSnackbar(args.GetMessage());
                return;
            }

            ShowSnackbar(args.GetMessage(), (double)args.GetDuration()!);
        }

        private async void AuthenticationResponseEventReceived(
            object? sender,
            AuthenticationResponseEventArgs args
        )
        {
            await HandleLoginOperations(args.GetResponse());
        }

        private void UpdateRegion(IRegionItemViewModel? newValue)
        {
            // CurrentRegion is set even to null, but the authentication environment changes only
            // for a non-null region.
            CurrentRegion = newValue;

            if (newValue == null)
            {
                return;
            }

            AuthenticationProvider.SetEnvironment(newValue.CognitoEnvironment);
        }

        /// <summary>
        /// Hides every child screen and shows the login grid. While the PropertyChanged and SMS
        /// handlers are removed, changes on those child view models no longer reach this class.
        /// </summary>
        private void CollapseAllViewModels()
        {
            LoginControlViewModel.PropertyChanged -= LoginControlViewModelOnPropertyChanged;

            SignupViewModel.IsVisible = false;
            ForgotPasswordViewModel.IsVisible = false;
            ConfirmForgotPasswordViewModel.IsVisible = false;
            SmsMfaRegistrationViewModel.IsVisible = false;
            SmsMfaRegistrationViewModel.SmsPhoneNumberChanged -= OnSmsMfaPhoneNumberChanged;
            SmsMfaRegistrationViewModel.SmsPhoneNumberDestinationChanged -= OnSmsMfaPhoneNumberDestinationChanged;
            LoginControlViewModel.IsVisible = false;
            ConfirmSignupViewModel.IsVisible = false;
            CustomerSystemSelectionViewModel.IsVisible = false;
            ConfirmMfaViewModel.IsVisible = false;
            MfaRegistrationViewModel.IsVisible = false;
            SoftwareTokenMfaRegistrationViewModel.IsVisible = false;
            ConfirmMfaRegistrationViewModel.IsVisible = false;
            BootstrapperViewModel.IsVisible = false;

            IsLoginGridVisible = true;
            CloseSnackbar();
        }

        private void OnSmsMfaPhoneNumberChanged(object? sender, string? value)
        {
            // A null number from the SMS screen is stored as an empty string, as is a null
            // destination below.
            SmsMfaPhoneNumber = value ?? string.Empty;
        }

        private void OnSmsMfaPhoneNumberDestinationChanged(object? sender, string? value)
        {
            SmsMfaPhoneNumberDestination = value ?? string.Empty;
        }

        private void ClearInputs()
        {
	        // Resets errors, credentials, region and remember-me on this view model and its login
	        // control.
	        ClearErrors();
	        LoginControlViewModel.LoginUsername = null;
	        UserName = null;
	        Password = null;
            CurrentRegion = null;
            IsRememberMeEnabled = false;
	        ClearLoginInputs();

	        // Bindings on these three properties are refreshed after all fields have been reset.
	        OnPropertyChanged(nameof(UserName));
	        OnPropertyChanged(nameof(Password));
	        OnPropertyChanged(nameof(CurrentRegion));
        }

        private async Task<bool> LoginAsync()
        {
            return await LoginSucceeded();
        }

        private void TryToRememberUserNameAndRegion()
        {
            try
            {
                // The language is restored before the remembered record is read.
                SelectedLanguage = LocalizationService.GetSelectedLanguage();
                var rememberMe = _rememberMeService.LoadRememberMe();
                IsSsoLoginEnabled = rememberMe.SsoLogin;
                IsRememberMeEnabled = rememberMe.RememberMe;

                // The SSO and remember-me flags are always restored, but the user name and region
                // only when remember-me was saved as on.
                if (!rememberMe.RememberMe)
                {
                    return;
                }
                

                UserName = rememberMe.UserName;
                // The region is matched by name; with no match the current region stays as it is.
                var selectedRegion = _regions.FirstOrDefault(region => region.Name == rememberMe.Region);

                if (selectedRegion != null)
                {
                    UpdateRegion(selectedRegion);
                }
            }
            catch (System.Security.Cryptography.CryptographicException)
            {

            }
        }

        private void OnClearRememberMeDataEvent(object? sender, EventArgs? e)
        {
            // Calls ClearRememberMeData without an argument, unlike OnLoginFinished, which passes
            // the SSO setting.
            ClearRememberMeData();
        }
    }
}
