/*
 * Drives the confirm step of a forgot-password flow: it collects a confirmation code and a new
 * password, then submits them through the authentication provider. ChangePasswordAsync validates
 * first and stops if any errors remain. It then returns to the login screen on success, or shows a
 * snackbar message for two specific failures. Password edits flow through
 * OnSelectedPasswordChanged into the requirements view model and the base Password property.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Security;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using dalbeNia.wpf.IxneZo.Login.Common;
using dalbeNia.wpf.IxneZo.Login.PasswordRequirements;
using MaterialDesignThemes.Wpf;
using JaldaTra.Domain.Identity;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.Login.ForgotPassword.Confirm;

public partial class ConfirmForgotPasswordViewModel : LoginObservableValidatorBase
{
    [ObservableProperty]
    [CustomRequired("Validation_Required")]
    private SecureString _selectedPassword;

    [CustomRequired("Validation_Required")]
    [ObservableProperty]
    private string _confirmationCode;

    [ObservableProperty] 
    private PasswordRequirementsViewModel _passwordRequirementsViewModel;
    [ObservableProperty]
    private string _confirmationCodeWasSentToEnterItText;
    [ObservableProperty]
    private string _newPasswordHintText = LoginStrings.NewPassword;

    public ConfirmForgotPasswordViewModel(ICognitoAuthService authenticationProvider, IMessageService messageService,
        IViewModelLocator locator, ISharedLoginDataService sharedLoginDataService,
        ISnackbarMessageQueue snackbarMessageQueue, IDispatcherHelper dispatcherHelper, 
        ILocalizationService localizationService)
        : base(authenticationProvider, messageService, sharedLoginDataService, snackbarMessageQueue, dispatcherHelper, localizationService)
    {
        // The locator is resolved once here; the null-conditional call in
        // OnSelectedPasswordChanged means a null result only skips requirement updates.
        PasswordRequirementsViewModel = locator.Resolve<PasswordRequirementsViewModel>();
    }

    /// <summary>
    /// Raised only through InvokePasswordCleared, so listeners depend on external callers invoking
    /// it.
    /// </summary>
    public event EventHandler PasswordCleared;

    [RelayCommand]
    public virtual async Task ChangePasswordAsync()
    {
        InvokeCloseSnackbarMessageEvent();
        ValidateAll();
        // UserName errors are cleared after ValidateAll, so an invalid username alone does not
        // block the request.
        ClearErrors(nameof(UserName));
        if (HasErrors)
        {
            return;
        }

        // The confirmation code is passed alongside the stored username, CurrentPassword and the
        // region's Cognito environment.
        var authenticationResponse = await AuthenticationProvider
            .SignInWithCredentials(CurrentUsername, ConfirmationCode, CurrentPassword,
                CurrentSelectedRegion.CognitoEnvironment);

        if (authenticationResponse.IsSuccessful)
        {
            // Success passes false, while CancelPasswordReset passes true for the same target
            // state.
            InvokeChangeScreenStateEvent(LoginScreenStates.Login, false);
            return;
        }

        // Any other AuthResult value ends the method silently, with no snackbar.
        switch (authenticationResponse.AuthResult)
        {
            case AuthResult.IncorrectConfirmationCode:
                InvokeSnackbarMessageEvent(LoginStrings.IncorrectConfirmationCode, null);
                break;
            case AuthResult.LimitExceeded:
                InvokeSnackbarMessageEvent(LoginStrings.CodeEnteredIncorrectlyTooOften, null);
                break;
        }
    }

    /// <inheritdoc />
    public override void UpdateLocalization()
    {
        // This is refreshed before the base call so the hint follows the current language.
        NewPasswordHintText = LoginStrings.NewPassword;
        base.UpdateLocalization();
    }

    /// <inheritdoc />
    public override void SetVisible(string username, SecureString password, IRegionItemViewModel currentRegion,
        System.Collections.Generic.IEnumerable<IRegionItemViewModel> regions)
    {
        // The username is formatted into the localized template before the base stores the
        // visibility data.
        ConfirmationCodeWasSentToEnterItText = string.Format(LoginStrings.ConfirmationCodeWasSentToEnterIt, username);
        base.SetVisible(username, password, currentRegion, regions);
    }

    public void InvokePasswordCleared()
    {
        PasswordCleared?.Invoke(this, EventArgs.Empty);
    }

    [RelayCommand]
    private void CancelPasswordReset()
    {
        InvokeChangeScreenStateEvent(LoginScreenStates.Login, true);
    }

    partial void OnSelectedPasswordChanged(SecureString value)
    {
        PasswordRequirementsViewModel?.OnPasswordRequirementsPasswordChanged(value);
        // The requirements view model sees the new value before the base Password property is
        // updated.
        Password = value;
    }
}
