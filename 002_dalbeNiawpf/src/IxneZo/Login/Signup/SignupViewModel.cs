/*
 * Runs the signup screen: it collects an email username, a region and a password, validates them
 * with data annotations, and submits them to the authentication provider. Each field's change hook
 * copies its value into the base class's shared login state, and the signup command reads the
 * current values back from base-class members. Password changes also go to a password-requirements
 * view model, whose list of unmet requirements decides whether the password passes validation. A
 * successful signup moves to the confirmation screen; any other result is shown in a snackbar or
 * through the message service.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using dalbeNia.wpf.IxneZo.Login.Common;
using dalbeNia.wpf.IxneZo.Login.PasswordRequirements;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.Common.SecureString;
using JaldaTra.Domain.Identity;
using System;
using System.ComponentModel.DataAnnotations;
using System.Security;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.Login.Signup
{
    public partial class SignupViewModel : LoginObservableValidatorBase
    {
        private readonly ISecureStringHelper _secureStringHelper;

        #region Observable
        /// <summary>
        /// Must be present and match the email pattern; each change re-evaluates whether
        /// SignupCommand can run.
        /// </summary>
        [RegexBasedInputValidation(RegexValidationType.Email)]
        [ObservableProperty]
        [NotifyDataErrorInfo]
        [NotifyCanExecuteChangedFor(nameof(SignupCommand))]
        [CustomRequired("Validation_Required")]
        private string _signUpUsername;

        [CustomRequired("Validation_Required")]
        [NotifyCanExecuteChangedFor(nameof(SignupCommand))]
        [NotifyDataErrorInfo]
        [ObservableProperty]
        private IRegionItemViewModel _signUpSelectedRegion;

        /// <summary>
        /// Resolved from the locator in the constructor; PasswordIsValid reads its requirements
        /// list.
        /// </summary>
        [ObservableProperty]
        [property: SkipValidation]
        private PasswordRequirementsViewModel _passwordRequirementsViewModel;

        /// <summary>
        /// Passes only when present and when PasswordIsValid finds no outstanding requirements.
        /// </summary>
        [CustomRequired("Validation_Required")]
        [NotifyCanExecuteChangedFor(nameof(SignupCommand))]
        [ObservableProperty]
        [CustomValidation(typeof(SignupViewModel), nameof(PasswordIsValid))]
        private SecureString _signUpPassword;
        #endregion Observable

        #region event
        /// <summary>
        /// Raised only through InvokePasswordCleared, with empty event arguments.
        /// </summary>
        public event EventHandler PasswordCleared;
        #endregion

        #region properties
        /// <summary>
        /// Start from the current LoginStrings values and are reassigned by UpdateLocalization.
        /// </summary>
        [ObservableProperty] private string _headerText = LoginStrings.CheckYourEmailInvitation;
        [ObservableProperty] private string _byProceedingYouAgreeToText = LoginStrings.ByProceedingYouAgreeTo;
        [ObservableProperty] private string _acceptableUsePolicyText = LoginStrings.AcceptableUsePolicy;
        [ObservableProperty] private string _alreadyUserText = LoginStrings.AlreadyAUser;
        [ObservableProperty] private string _logInText = LoginStrings.LogIn;
        #endregion properties

        public SignupViewModel(IMessageService messageService,
            ICognitoAuthService authenticationProvider,
            IViewModelLocator locator,
            ISecureStringHelper secureStringHelper,
            ISharedLoginDataService sharedLoginDataService,
            ISnackbarMessageQueue snackbarMessageQueue,
            IDispatcherHelper dispatcherHelper,
            ILocalizationService localizationService) : base(authenticationProvider,
            messageService,
            sharedLoginDataService,
            snackbarMessageQueue,
            dispatcherHelper,
            localizationService)
        {
            _passwordRequirementsViewModel = locator.Resolve<PasswordRequirementsViewModel>();
            _secureStringHelper = secureStringHelper;
        }
        
        private ISecureStringHelper SecureStringHelper
        {
            get => _secureStringHelper;
        }

        /// <summary>
        /// Must be static with this signature for CustomValidation. The password argument is
        /// ignored and only the requirements count matters: with two unmet requirements it returns
        /// "Invalid password", and with none it returns Success.
        /// </summary>
        public static ValidationResult PasswordIsValid(SecureString password, ValidationContext validationContext)
        {
            if (((SignupViewModel)validationContext.ObjectInstance).PasswordRequirementsViewModel.PasswordRequirements.Count > 0)
            {
                return new ValidationResult("Invalid password");
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Reassigning each text raises change notifications, so bound labels show the new language
        /// before the base class refreshes its own strings.
        /// </summary>
        public override void UpdateLocalization()
        {
            HeaderText = LoginStrings.CheckYourEmailInvitation;
            ByProceedingYouAgreeToText = LoginStrings.ByProceedingYouAgreeTo;
            AcceptableUsePolicyText = LoginStrings.AcceptableUsePolicy;
            AlreadyUserText = LoginStrings.AlreadyAUser;
            LogInText = LoginStrings.LogIn;

            base.UpdateLocalization();
        }

        public void InvokePasswordCleared()
        {
            PasswordCleared?.Invoke(this, EventArgs.Empty);
        }

        partial void OnSignUpUsernameChanged(string value)
        {
            UserName = value;
        }

        partial void OnSignUpSelectedRegionChanged(IRegionItemViewModel value)
        {
            CurrentRegion = value;
        }

        /// <summary>
        /// Updating the requirements here keeps them in step with the password that PasswordIsValid
        /// later checks.
        /// </summary>
        partial void OnSignUpPasswordChanged(SecureString value)
        {
            Password = value;
            _passwordRequirementsViewModel.OnPasswordRequirementsPasswordChanged(value);
        }

        [RelayCommand]
        protected virtual async Task SignupAsync()
        {
            // Clears any earlier message before a new attempt.
            InvokeCloseSnackbarMessageEvent();

            // If any validation fails, the method stops without contacting the provider.
            if (!ValidateAll(false, false))
            {
                return;
            }

            // CurrentUsername fills both of the first two user arguments. The secure password
            // becomes a plain string only for this call.
            SignupResponse response = await AuthenticationProvider.SignUp(CurrentSelectedRegion.CognitoEnvironment, CurrentUsername, CurrentUsername, SecureStringHelper.ToPlainString(CurrentPassword));
            SignupResult result = response.Result;

            // Any result not matched below ends the command with no feedback.
            switch (result)
            {
                case SignupResult.Ok:
                    ChangeScreenToSignUpConfirm();
                    break;
                case SignupResult.UserValidationError:
                    InvokeSnackbarMessageEvent(LoginStrings.IncorrectRegionOrEmail, null);
                    break;
                case SignupResult.UsernameInUse:
                    InvokeSnackbarMessageEvent(LoginStrings.UsernameExistsExceptionInfo, null);
                    break;
                case SignupResult.SomethingWentWrong:
                    MessageService.ShowError(response.Error);
                    break;
            }
        }

        private void ChangeScreenToSignUpConfirm()
        {
            InvokeChangeScreenStateEvent(LoginScreenStates.SignUpConfirm, false);
        }

        /// <summary>
        /// The generated command switches back to the login screen with the same false flag used
        /// for the confirmation screen.
        /// </summary>
        [RelayCommand]
        private void ChangeScreenToLogin()
        {
            InvokeChangeScreenStateEvent(LoginScreenStates.Login, false);
        }

        /// <summary>
        /// Opens the policy through WebHelper; the view model's state is not changed.
        /// </summary>
        [RelayCommand]
        private void OpenAcceptableUsePolicy()
        {
            WebHelper.OpenAcceptableUsePolicy();
        }
    }
}
