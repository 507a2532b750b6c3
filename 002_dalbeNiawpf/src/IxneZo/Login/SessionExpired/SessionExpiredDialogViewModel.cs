/*
 * View model for a dialog shown when a session has expired. The user can sign in again with a
 * password and an optional MFA code, sign in through SSO in the browser, or log out. Initialize
 * reads the remembered login to choose SSO or password mode. In SSO mode, Next opens the browser
 * and the result arrives later as a messenger message. In password mode, Next authenticates, and a
 * returned challenge switches the controls so RenewSession can answer it. A successful password,
 * MFA or SSO result stores AccessToken and closes the dialog with Login.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Security;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using MaterialDesignThemes.Wpf;
using JaldaTra.Domain.Identity;
using JaldaTra.Shared;
using AuthResult = JaldaTra.Domain.Identity.AuthResult;

namespace dalbeNia.wpf.IxneZo.Login.SessionExpired
{
    public partial class SessionExpiredDialogViewModel : ObservableValidatorBase, IDisposable
    {
        private readonly IAuthenticationService _loginHelper;
        private readonly IRememberMeStore _rememberMeService;
        private readonly ISsoProvider _ssoProvider;
        private readonly IMessenger _messenger;
        private readonly IDispatcherHelper _dispatcherHelper;

        /// <summary>
        /// These flags drive which controls the view shows. The constructor starts with only the
        /// password box and Next visible, and the SSO and MFA helpers switch them.
        /// </summary>
        [ObservableProperty] private bool _isPasswordTextBoxVisible;
        [ObservableProperty] private bool _isConfirmationCodeTextBoxVisible;
        [ObservableProperty] private bool _isRenewSessionButtonVisible;
        [ObservableProperty] private bool _isResendMfaCodeButtonVisible;
        [ObservableProperty] private bool _isNextButtonVisible;
        [ObservableProperty] private bool _isPasswordSnackbarActive;
        [ObservableProperty] private bool _isConfirmationCodeSnackbarActive;
        [ObservableProperty] private bool _isSsoLoginUsed;
        [ObservableProperty] private bool _isSsoLoginInProgress;

        /// <summary>
        /// Required validation runs when the value is set, so RenewSession assigns null for an
        /// empty code to show the required error.
        /// </summary>
        [ObservableProperty] [NotifyDataErrorInfo] [Required(ErrorMessageResourceType = typeof(CommonStrings), ErrorMessageResourceName = nameof(CommonStrings.Validation_Required))]
        private string _confirmationCode = string.Empty;
        [ObservableProperty] private string _infoText;
        [ObservableProperty] private string _title = LoginStrings.SessionExpired;
        [ObservableProperty] private string _passwordSnackbarMessage;
        [ObservableProperty] private string _confirmationCodeSnackbarMessage;
        [ObservableProperty] private string _renewButtonText;
        [ObservableProperty] private string _ssoLoginButtonText;
        private string _accessToken;
        /// <summary>
        /// Next turns an empty SecureString into null so the Required rule reports it. Dispose
        /// releases whatever instance remains.
        /// </summary>
        [ObservableProperty] [NotifyDataErrorInfo] [Required(ErrorMessageResourceType = typeof(CommonStrings), ErrorMessageResourceName = nameof(CommonStrings.Validation_Required))]
        private SecureString _password = new SecureString();
        /// <summary>
        /// Starts at 0. Next sets it to 1 once the password step returns an MFA challenge.
        /// </summary>
        [ObservableProperty] private int _currentPage;
        /// <summary>
        /// Holds the last password response, whose Challenge is what RenewSession answers.
        /// ResendMfaCode replaces it, and sets it to null when there is no password.
        /// </summary>
        private AuthenticationResponse _authenticationResponse;

        /// <summary>
        /// Assigns backing fields directly, so no property-changed notifications are raised during
        /// construction. dialogIdentifier selects the DialogHost that CloseDialog closes.
        /// </summary>
        public SessionExpiredDialogViewModel(IAuthenticationService loginHelper, IRememberMeStore rememberMeService, ISsoProvider ssoProvider, IMessenger messenger, IDispatcherHelper dispatcherHelper, string dialogIdentifier)
        {
            _loginHelper = loginHelper;
            _rememberMeService = rememberMeService;
            _ssoProvider = ssoProvider;
            _messenger = messenger;
            _dispatcherHelper = dispatcherHelper;

            _isPasswordTextBoxVisible = true;
            _isNextButtonVisible = true;

            DialogIdentifier = dialogIdentifier;
        }

        /// <summary>
        /// Set only inside this class. RenewSession assigns it from any non-null MFA response, even
        /// one that failed.
        /// </summary>
        public string AccessToken
        {
            get => _accessToken;

            private set => _accessToken = value;
        }

        public string DialogIdentifier { get; }

        [RelayCommand]
        public virtual async Task Next()
        {
            ClosePasswordSnackbar();

            // SSO mode does not wait for a result here. Completion is handled by
            // OnSsoAuthenticationCompleted through the registration made in Initialize.
            if (IsSsoLoginUsed)
            {
                SsoLoginButtonText = LoginStrings.AuthenticatingInBrowser;
                IsSsoLoginInProgress = true;

                // The authorize URL is built for the remembered user name.
                string authorizationUrl = _ssoProvider.BuildAuthorizeUrl(_rememberMeService.LoadRememberMe().UserName);

                // Launching the browser runs on a pool thread. The await ends once the URL is
                // opened, not when login finishes.
                await Task.Factory.StartNew(() =>
                {
                    WebHelper.OpenUrl(authorizationUrl);
                });

                return;
            }

            // An empty password becomes null, which triggers its Required error, and the method
            // then stops at the null check below.
            if (Password is not null && Password.Length == 0)
            {
                Password = null;
            }

            if (Password is null)
                return;

            // On the code step, an empty confirmation code stops Next before the password is sent
            // again.
            if (IsConfirmationCodeTextBoxVisible && string.IsNullOrEmpty(ConfirmationCode))
                return;

            _authenticationResponse = await _loginHelper.AuthenticateWithSecurePassword(Password);

            if (_authenticationResponse.IsSuccessful)
            {
                AccessToken = _authenticationResponse.AccessToken;
                CloseDialog(SessionExpiredReLoginResult.Login);
                return;
            }

            // A failed response without a challenge is reported as a wrong password.
            if (_authenticationResponse.Challenge is null)
            {
                PasswordSnackbarMessage = LoginStrings.IncorrectPasswordTryAgain;
                IsPasswordSnackbarActive = true;
            }

            // This switches to the MFA controls. UpdateInfoAndControlsForMfa throws for challenge
            // names it does not list.
            if (_authenticationResponse.AuthResult == AuthResult.RequiresRespondingToChallenge)
            {
                UpdateInfoAndControlsForMfa(_authenticationResponse.Challenge);

                CurrentPage = 1;
            }
        }

        /// <summary>
        /// Call this after construction. The SSO completion handler is registered only when the
        /// remembered login uses SSO.
        /// </summary>
        public void Initialize()
        {
            if (_rememberMeService.LoadRememberMe().SsoLogin)
            {
                UpdateInfoAndControlsForSso();

                _messenger.Register<SsoAuthenticationCompletedMessage>(this, (_, m) =>
                {
                    OnSsoAuthenticationCompleted(m);
                });
            }
            else
            {
                InfoText = LoginStrings.EnterYourPasswordToContinueToTheNextStep;

                RenewButtonText = LoginStrings.SessionExpiredRenewSessionButton;
            }
        }

        public void Dispose()
        {
            if (Password is not null)
            {
                Password.Dispose();
            }

            // Removes the SSO message handler so no message reaches this instance after disposal.
            _messenger.Unregister<SsoAuthenticationCompletedMessage>(this);

            GC.SuppressFinalize(this);
        }

        [RelayCommand]
        protected virtual async Task RenewSession()
        {
            // An empty code is set to null so the view shows the required error, and no request is
            // made.
            if (string.IsNullOrEmpty(ConfirmationCode))
            {
                ConfirmationCode = null;
                return;
            }

            // Without a stored challenge from the password step there is nothing to answer.
            if (_authenticationResponse?.Challenge is null)
                return;

            AuthenticationResponse response = await _loginHelper.AuthenticateWithMfaCode(_authenticationResponse.Challenge, ConfirmationCode);

            if (response is null)
                return;

            AccessToken = response.AccessToken;

            if (response.IsSuccessful)
            {
                CloseDialog(SessionExpiredReLoginResult.Login);
            }
            else
            {
                IsConfirmationCodeSnackbarActive = true;
                ConfirmationCodeSnackbarMessage = LoginStrings.IncorrectCodeTryAgain;
            }
        }

        [RelayCommand]
        protected virtual async Task ResendMfaCode()
        {
            // Sending the password again requests a new code and stores the fresh challenge for
            // RenewSession. The visible controls are left unchanged.
            _authenticationResponse = Password is null
                ? null
                : await _loginHelper.AuthenticateWithSecurePassword(Password);
        }

        [RelayCommand]
        protected virtual void ClosePasswordSnackbar()
        {
            IsPasswordSnackbarActive = false;
            PasswordSnackbarMessage = string.Empty;
        }

        [RelayCommand]
        protected virtual void CloseConfirmationCodeSnackbar()
        {
            IsConfirmationCodeSnackbarActive = false;
            ConfirmationCodeSnackbarMessage = string.Empty;
        }

        private void OnSsoAuthenticationCompleted(SsoAuthenticationCompletedMessage message)
        {
            // The message may arrive off the UI thread, so the handling is marshalled onto the
            // application dispatcher before bound properties change.
            _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher, () =>
            {
                if (message.Response.IsSuccessful)
                {
                    AccessToken = message.Response.AccessToken;
                    CloseDialog(SessionExpiredReLoginResult.Login);
                }
                else
                {
                    IsSsoLoginInProgress = false;

                    SsoLoginButtonText = LoginStrings.LogInSso;

                    // If the response carries no error text, the wrong-password message is shown
                    // instead.
                    PasswordSnackbarMessage = message.Response.Error ?? LoginStrings.IncorrectPasswordTryAgain;
                    IsPasswordSnackbarActive = true;
                }
            });
        }

        /// <summary>
        /// Only resets the button state. The messenger registration stays, so a later completion
        /// message is still handled and can close the dialog.
        /// </summary>
        [RelayCommand]
        private void CancelSsoLogin()
        {
            IsSsoLoginInProgress = false;

            SsoLoginButtonText = LoginStrings.LogInSso;
        }

        [RelayCommand]
        private void Logout()
        {
            CloseDialog(SessionExpiredReLoginResult.Logout);
        }

        private void CloseDialog(SessionExpiredReLoginResult result)
        {
            // An InvalidOperationException from DialogHost is swallowed, so closing never throws
            // to the command caller.
            try
            {
                // When the named host has an open dialog, it is closed with the result. Otherwise
                // the routed close command is executed with the result and a null target.
                if (DialogHost.IsDialogOpen(DialogIdentifier))
                {
                    DialogHost.Close(DialogIdentifier, result);
                }
                else
                {
                    DialogHost.CloseDialogCommand.Execute(result, null);
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Hides the password and Next controls so that only the SSO button path is offered.
        /// </summary>
        private void UpdateInfoAndControlsForSso()
        {
            IsPasswordTextBoxVisible = false;
            IsRenewSessionButtonVisible = false;
            IsNextButtonVisible = false;

            SsoLoginButtonText = LoginStrings.LogInSso;
            InfoText = LoginStrings.SessionExpiredSsoLoginInfoText;

            IsSsoLoginUsed = true;
        }

        /// <summary>
        /// Every challenge first resets the resend button to hidden, and only SMS turns it back on.
        /// </summary>
        private void UpdateInfoAndControlsForMfa(MfaChallenge challenge)
        {
            if (challenge is null)
                return;

            IsResendMfaCodeButtonVisible = false;
            IsConfirmationCodeTextBoxVisible = true;
            IsRenewSessionButtonVisible = true;
            IsPasswordTextBoxVisible = false;
            IsNextButtonVisible = false;

            switch (challenge.ChallengeName)
            {
                // EmailMfa keeps the current info text. Any other unlisted challenge name
                // throws.
                case ChallengeName.EmailMfa:
                    break;
                case ChallengeName.SmsMfa:
                    // The SMS text includes the code delivery destination from the challenge
                    // parameters.
                    InfoText = string.Format(LoginStrings.SmsChallengeInfoText, challenge.Parameters.CodeDeliveryDestination);
                    IsResendMfaCodeButtonVisible = true;
                    break;
                case ChallengeName.SoftwareTokenMfa:
                    InfoText = LoginStrings.SoftwareTokenChallengeInfoText;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
