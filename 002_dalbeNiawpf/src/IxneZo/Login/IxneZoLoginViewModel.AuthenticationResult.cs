/*
 * Handles the result of a login attempt for the login view model. On success,
 * HandleAuthenticationResultAsync loads the customer systems and filters them by login access. It
 * stores the filtered list in the cache and in the bound collection, then either authenticates
 * straight into a single system or switches to the customer selection screen. On failure,
 * HandleAuthenticationExceptions maps each AuthResult to a snackbar message, an error dialog or
 * the screen for the next step: sign-up confirmation, MFA challenge or MFA setup.
 */
using dalbeNia.wpf.IxneZo.Login.Common;
using dalbeNia.wpf.IxneZo.Login.CustomerSystemSelection;
using dalbeNia.wpf.IxneZo.Login.CustomerSystemSelection.Mappers;
using JaldaTra.Domain.Identity;
using JaldaTra.Shared.Users;
using System;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.Login
{
    public partial class IxneZoLoginViewModel : LoginObservableValidatorBase
    {
        /// <summary>
        /// Load the customer systems the user can log into. With a single customer system the
        /// user is logged into it directly, otherwise the customer system page is shown.
        /// </summary>
        private async Task HandleAuthenticationResultAsync(AuthenticationResponse response)
        {
            if (!response.IsSuccessful)
            {
                await HandleAuthenticationExceptions(response);
                return;
            }

            // Removes any earlier error snackbar, since this path is only reached after a
            // successful authentication.
            CloseSnackbar();

            var customerSystems = await _customerSystemQueries.LoadItems();
            customerSystems = await FilterCustomerSystemsByLoginAccessAsync(customerSystems);

            // The cache and the displayed items both take the filtered list, not the unfiltered
            // result of LoadItems.
            _customerSystemCache.SetSelectedItems(
                customerSystems,
                LoginControlViewModel.CurrentRegion.CognitoEnvironment);

            // Cleared first so entries from an earlier attempt do not stay next to the new list.
            _customerSystems.Clear();

            foreach (var customerSystem in customerSystems)
                _customerSystems.Add(customerSystem.ToCustomerSystemItem(
                    LoginControlViewModel.CurrentRegion.CognitoEnvironment));

            // Pre-selects the first entry for the selection screen. With an empty list nothing is
            // selected, and because the count is not 1 the selection screen is still shown, with
            // no entries.
            if (_customerSystems.Count > 0)
                _customerSystems[0].IsSelected = true;

            if (_customerSystems.Count == 1)
            {
                // Indexes the filtered source list rather than _customerSystems; both hold the
                // same systems in the same order, because the loop adds exactly one item per
                // entry.
                await AuthenticationProvider.Authenticate(
                    customerSystems[0].CustomerSystemId,
                    customerSystems[0].CustomerSystemName,
                    customerSystems[0].Region);

                // The id is stored only after Authenticate has returned for that system.
                _customerSystemCache.SetSelectedId(customerSystems[0].CustomerSystemId);

                // Without an admin role the user is sent back to the login screen with the
                // admin-role message instead of finishing the login.
                if (_authorizationProvider.HasAnyRole(UserRights.AdminRoles))
                {
                    OnLoginFinished();
                    return;
                }

                // Reached when the user lacks every admin role: the screen goes back to login and
                // the message is shown after the switch.
                await ChangeScreenState(LoginScreenStates.Login, false);
                ShowSnackbar(LoginStrings.LoginRequiresAdminRole);

                return;
            }

            // Reached for zero systems or for two or more, where the user must pick one.
            await ChangeScreenState(LoginScreenStates.CustomerSelection, false);
        }

        /// <summary>
        /// Show the reason why the authentication failed or go to the page that the next
        /// authentication step needs.
        /// </summary>
        private async Task HandleAuthenticationExceptions(AuthenticationResponse response)
        {
            // A null response gets a general error dialog, not a snackbar.
            if (response is null)
            {
                MessageService.ShowError(LoginStrings.GeneralAuthenticationError, string.Empty);
                return;
            }

            switch (response.AuthResult)
            {
                case AuthResult.NotConfirmed:
                    ShowSnackbar(response.Error + "\n" + LoginStrings.ConfirmationCodeEnterInfo);
                    // The flag is set before a new code is sent for the current region and
                    // username and the confirmation screen opens.
                    IsAutoLoginEnabled = true;
                    await AuthenticationProvider.ResendConfirmationCode(CurrentSelectedRegion.CognitoEnvironment, CurrentUsername);
                    await ChangeScreenState(LoginScreenStates.SignUpConfirm, false);
                    break;
                case AuthResult.NotAuthorized:
                    ShowSnackbar(LoginStrings.NotAuthorizedError);
                    break;
                case AuthResult.ConnectionError:
                    ShowSnackbar(LoginStrings.UnableToConnectToTheServerPleaseTryAgainLater);
                    break;
                case AuthResult.PasswordExpired:
                    ShowSnackbar(LoginStrings.PasswordExpired);
                    break;
                case AuthResult.AccountLocked:
                    ShowSnackbar(LoginStrings.AccountLocked);
                    break;
                case AuthResult.GeneralError:
                    ShowSnackbar(LoginStrings.GeneralAuthenticationError);
                    break;
                case AuthResult.RequiresRespondingToChallenge:
                    // The challenge must be stored before the screen change, so the challenge
                    // screen has it when it opens.
                    MfaChallenge = response.Challenge;
                    await ChangeScreenState(LoginScreenStates.ResponseToChallenge, false);
                    break;
                case AuthResult.RequiresSettingUpMfa:
                    await ChangeScreenState(LoginScreenStates.RegisterMfa, false);
                    break;
                case AuthResult.IncorrectConfirmationCode:
                    ShowSnackbar(LoginStrings.IncorrectConfirmationCode);
                    break;
                default:
                    // Any result not listed above shows the response's own error text in a dialog.
                    MessageService.ShowError(response.Error, string.Empty);
                    break;
            }
        }
    }
}
