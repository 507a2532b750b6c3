/*
 * Moves the login window between the screens of a multi-step sign-in flow. ChangeScreenState
 * starts with CollapseAllViewModels and, when asked, clears the inputs. It then records the new
 * state and prepares the child view model or models for that state, passing each the current
 * username, password, selected region and a fresh list copy of the regions. Several states also
 * await work before the switch completes: Login may log in automatically once, software-token
 * registration starts its association, and Bootstrapper runs an update and then re-enters Login.
 * OnChangeScreenStateHandler is the event entry point, and it turns any failure into the Error
 * property.
 */
using System;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Autofac;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.IxneZo.Login.Common;
using MaterialDesignThemes.Wpf;
using Microsoft.Win32;
using JaldaTra.Domain.Identity;
using PhoneNumbers;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxResult = System.Windows.MessageBoxResult;

namespace dalbeNia.wpf.IxneZo.Login;

public partial class IxneZoLoginViewModel : LoginObservableValidatorBase
{
    /// <summary>
    /// Pass clearInputs as false to keep what the user already typed. The Bootstrapper case does
    /// this when it returns to Login.
    /// </summary>
    private async Task ChangeScreenState(LoginScreenStates state, bool clearInputs = true)
    {
        CollapseAllViewModels();

        if (clearInputs)
            ClearInputs();

        // The state is stored before the switch runs. If a case later throws, _currentState
        // already names the new screen.
        _currentState = state;

        switch (state)
        {
            case LoginScreenStates.Login:
                // The view model gets a new, empty SecureString, and the control is told its
                // password was cleared. This keeps the shown field and the stored password empty
                // together.
                Password = new SecureString();
                LoginControlViewModel.InvokePasswordCleared();
                LoginControlViewModel.SetVisible(CurrentUsername, CurrentPassword, CurrentSelectedRegion, _regions.ToList());
                LoginControlViewModel.IsRememberMeEnabled = IsRememberMeEnabled;
                LoginControlViewModel.IsSsoLoginEnabled = IsSsoLoginEnabled;
                // Each time Login is entered, this view model subscribes to property changes
                // raised by the login control.
                LoginControlViewModel.PropertyChanged += LoginControlViewModelOnPropertyChanged;

                // When exactly one region exists, it is applied here and preset on the control.
                // With regions {A}, for example, A becomes both the current region and the
                // control's login region without the user choosing it.
                if (_regions.Count == 1)
                {
                    UpdateRegion(_regions.First());
                    LoginControlViewModel.LoginCurrentRegion = _regions.First();
                }

                // The flag is reset before awaiting the login. A later return to this state
                // therefore cannot trigger a second automatic attempt.
                if (IsAutoLoginEnabled)
                {
                    IsAutoLoginEnabled = false;
                    await LoginControlViewModel.LoginAsync();
                }
                break;
                
            case LoginScreenStates.SignUp:
                SignupViewModel.ClearErrors();
                SignupViewModel.InvokePasswordCleared();
                SignupViewModel.SetVisible(CurrentUsername, CurrentPassword, CurrentSelectedRegion, _regions.ToList());
                break;
                
            case LoginScreenStates.SignUpConfirm:
                ConfirmSignupViewModel.SetVisible(CurrentUsername, CurrentPassword, CurrentSelectedRegion, _regions.ToList());
                ConfirmSignupViewModel.ConfirmationCode = string.Empty;
                break;
            
            // SMS registration shows the general MFA registration view together with the
            // SMS-specific one. It also starts from an empty phone number and subscribes to number
            // and destination changes.
            case LoginScreenStates.RegisterSmsMfa:
                MfaRegistrationViewModel.SetVisible(CurrentUsername, CurrentPassword, CurrentSelectedRegion, _regions.ToList());
                SmsMfaRegistrationViewModel.SetVisible(CurrentUsername, CurrentPassword, CurrentSelectedRegion, _regions.ToList());
                SmsMfaRegistrationViewModel.SmsMfaPhoneNumber = string.Empty;
                SmsMfaRegistrationViewModel.SmsPhoneNumberChanged += OnSmsMfaPhoneNumberChanged;
                SmsMfaRegistrationViewModel.SmsPhoneNumberDestinationChanged += OnSmsMfaPhoneNumberDestinationChanged;
                break;
            
            case LoginScreenStates.RegisterSmsMfaConfirm:
                ConfirmMfaRegistrationViewModel.SetVisible(CurrentUsername, CurrentPassword, CurrentSelectedRegion, _regions.ToList());
                // The confirmation screen is given the phone number and destination captured while
                // the SMS registration screen was active.
                ConfirmMfaRegistrationViewModel.SmsMfaPhoneNumber = SmsMfaPhoneNumber;
                ConfirmMfaRegistrationViewModel.SmsMfaPhoneNumberDestination = SmsMfaPhoneNumberDestination;
                ConfirmMfaRegistrationViewModel.MfaCode = string.Empty;
                break;
            
            case LoginScreenStates.ResponseToChallenge:
                ConfirmMfaViewModel.SetVisible(CurrentUsername, CurrentPassword, CurrentSelectedRegion, _regions.ToList());
                ConfirmMfaViewModel.MfaChallenge = MfaChallenge;
                ConfirmMfaViewModel.MfaCode = string.Empty;
                break;
            
            case LoginScreenStates.CustomerSelection:
                CustomerSystemSelectionViewModel.SetVisible(CurrentUsername, CurrentPassword, CurrentSelectedRegion, _regions.ToList());
                CustomerSystemSelectionViewModel.CustomerSystems = _customerSystems;
                CustomerSystemSelectionViewModel.SelectPreviouslySelectedCustomerSystem();

                // With at least one customer system, other options are offered and cancel/delete
                // are hidden. With an empty list the visibility is reversed, leaving cancel and
                // delete as the way out.
                if (_customerSystems.Any())
                {
                    CustomerSystemSelectionViewModel.IsOtherOptionsButtonVisible = true;
                    CustomerSystemSelectionViewModel.IsCancelButtonVisible = false;
                    CustomerSystemSelectionViewModel.IsDeleteSydeToIdButtonButtonVisible = false;
                }
                else
                {
                    CustomerSystemSelectionViewModel.IsOtherOptionsButtonVisible = false;
                    CustomerSystemSelectionViewModel.IsCancelButtonVisible = true;
                    CustomerSystemSelectionViewModel.IsDeleteSydeToIdButtonButtonVisible = true;
                }
                break;
            
            case LoginScreenStates.RegisterMfa:
                MfaRegistrationViewModel.SetVisible(CurrentUsername, CurrentPassword, CurrentSelectedRegion, _regions.ToList());
                break;
            
            case LoginScreenStates.RegisterSoftwareTokenMfa:
                MfaRegistrationViewModel.SetVisible(CurrentUsername, CurrentPassword, CurrentSelectedRegion, _regions.ToList());
                SoftwareTokenMfaRegistrationViewModel.SetVisible(CurrentUsername, CurrentPassword, CurrentSelectedRegion, _regions.ToList());
                SoftwareTokenMfaRegistrationViewModel.MfaCode = null;
                SoftwareTokenMfaRegistrationViewModel.ClearErrors();

                // The association call is awaited inside the switch, so any failure it raises
                // reaches the caller of ChangeScreenState.
                await SoftwareTokenMfaRegistrationViewModel.InitiateSoftwareTokenAssociationAsync();
                break;
            
            case LoginScreenStates.ForgotPassword:
                // The forgot-password screen inherits the login screen's region and starts with an
                // empty password and no errors.
                ForgotPasswordViewModel.ForgotPasswordSelectedRegion = CurrentSelectedRegion;
                ForgotPasswordViewModel.Password = new SecureString();
                ForgotPasswordViewModel.ClearErrors();
                ForgotPasswordViewModel.SetVisible(CurrentUsername, CurrentPassword, CurrentSelectedRegion, _regions.ToList());
                break;
                
            case LoginScreenStates.ConfirmForgotPassword:
                ConfirmForgotPasswordViewModel.ConfirmationCode = null;
                ConfirmForgotPasswordViewModel.InvokePasswordCleared();
                ConfirmForgotPasswordViewModel.ClearErrors();
                ConfirmForgotPasswordViewModel.SetVisible(CurrentUsername, CurrentPassword, CurrentSelectedRegion, _regions.ToList());
                break;
                
            case LoginScreenStates.Bootstrapper:
                BootstrapperViewModel.SetVisible(CurrentUsername, CurrentPassword, CurrentSelectedRegion, _regions.ToList());
                // After the update-and-restart call returns, the method calls itself for Login
                // with clearInputs false. The username, password and region therefore carry over.
                await BootstrapperViewModel.UpdateAndRestart();
                await ChangeScreenState(LoginScreenStates.Login, false);
                break;
            
            default:
                // An enum value with no case here throws. When the switch is reached through the
                // event handler, this ends up in Error.
                throw new ArgumentOutOfRangeException(nameof(state), state, null);
        }
    }

    /// <summary>
    /// This is an async void handler, so nothing can await it. The try/catch is where failures from
    /// ChangeScreenState are caught, and they are exposed through Error.
    /// </summary>
    private async void OnChangeScreenStateHandler(object? s, ChangeScreenStateEventArgs args)
    {
        try
        {
            await ChangeScreenState(args.ScreenState, args.ClearInputs);
        }
        catch (Exception ex)
        {
            Error = ex;
        }
    }
}
