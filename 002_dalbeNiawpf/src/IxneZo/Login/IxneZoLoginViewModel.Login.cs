/*
 * Handles password login for the view model: it authenticates with the current username and
 * password against the selected region's environment, and runs follow-up login operations only
 * when a result comes back. The login command itself only switches the screen to the Bootstrapper
 * state. The completion message is passed to the base handler on the UI dispatcher.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using JaldaTra.Application.CustomerSystem;
using JaldaTra.Domain.Identity;
using dalbeNia.wpf.IxneZo.Login.Common;

namespace dalbeNia.wpf.IxneZo.Login
{
    public partial class IxneZoLoginViewModel : LoginObservableValidatorBase
    {
        private async Task<bool> LoginSucceeded()
        {
            // With no region selected, a null environment is passed.
            var authResult = await _loginHelper.AuthenticateWithPassword(
                CurrentSelectedRegion?.CognitoEnvironment ?? null,
                CurrentUsername,
                CurrentPassword
            );

            // A null result counts as a failed login, so the follow-up operations are skipped.
            if (authResult is null)
            {
                return false;
            }

            await HandleLoginOperations(authResult);
            return true;
        }

        private async void LoginOperationsCompleteAwaiter(IxneZoLoginCompleteMessage message)
        {
            // Runs the base handler through the application dispatcher, so message handling
            // happens on the UI thread.
            await DispatcherHelper.InvokeIfRequiredAsync(System.Windows.Application.Current.Dispatcher, () => base.OnMessageReceived(message));
        }

        private async void OnLoginCommandAsync()
        {
            await ChangeScreenState(LoginScreenStates.Bootstrapper, false);
        }

        private async Task ResetPasswordAsync()
        {
            // A missing region or a missing username throws before any reset request is sent.
            if (CurrentSelectedRegion is null || CurrentUsername is null)
            {
                throw new InvalidOperationException("Current region is null");
            }

            await AuthenticationProvider.RequestPasswordReset(CurrentUsername, CurrentSelectedRegion.CognitoEnvironment);
        }
    }
}
