/*
 * Opens the remove-user and reset-MFA dialogs for a user and reacts to how each dialog closes. The
 * parameterless versions act on SelectedUserId, and the Guid overloads do the work. Each overload
 * builds a view and its viewmodel, awaits the viewmodel's initialization, then shows it on the
 * main DialogHost and waits for its close result. A removal refreshes the page. An MFA reset
 * reports its outcome in a snackbar.
 */
using System;
using System.Threading.Tasks;
using dalbeNia.wpf.IxneZo.Common.Dialogs.ResetUserMfaDialog;
using dalbeNia.wpf.IxneZo.Common.Dialogs.RemoveUserDialog;
using dalbeNia.wpf.Common;
using MaterialDesignThemes.Wpf;
using JaldaTra.Presentation;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class UsersPageViewModel : PremisesFilterPage
{
    // Remove selected user command.
    private async Task RemoveUserDialog()
    {
        await RemoveUserDialog(SelectedUserId);
    }
    
    // Reset user MFA command.
    private async Task ResetMfaDialog()
    {
        await ResetMfaDialog(SelectedUserId);
    }

    // Remove user
    private async Task RemoveUserDialog(Guid userId)
    {
        // Create dialog.
        var dialog = new RemoveUserDialog();

        // Create dialog viewmodel.
        var dialogViewModel = new RemoveUserDialogViewModel(_userQueries, _userHelper, _keyQueries)
        {
            UserId = userId
        };
        // The viewmodel loads its data before the dialog is shown, so the view opens already
        // populated.
        await dialogViewModel.InitializeAsync();

        // Set datacontext & show dialog.
        dialog.DataContext = dialogViewModel;
        var result = await DialogHost.Show(dialog, UserInterfaceConstants.MainDialog);

        // Refresh when the user was removed.
        if (result is bool removed && removed)
        {
            // Only a boxed true triggers the refresh; null, false or any other result leaves the
            // list untouched.
            await Refresh();
        }
    }

    // Reset user MFA
    private async Task ResetMfaDialog(Guid userId)
    {
        // Create dialog.
        var dialog = new ResetUserMfaDialog
        {
            Width = 480
        };
        
        // Create dialog viewmodel.
        var dialogViewModel = new ResetUserMfaDialogViewModel(_userHelper, _userQueries, userId);
        await dialogViewModel.InitializeAsync();
        
        // Set datacontext & show dialog.
        dialog.DataContext = dialogViewModel;
        var result = await DialogHost.Show(dialog, UserInterfaceConstants.MainDialog);
        // Any result that is not a ResetUserMfaStatus, such as null, becomes the enum's zero value
        // and takes whichever case matches it.
        var resetMfaResult = result is ResetUserMfaStatus status ? status : default;

        // Determine result.
        var snackbarMessage = "";
        switch (resetMfaResult)
        {
            // Succeeded
            case ResetUserMfaStatus.ResetSucceeded:
                snackbarMessage = UsersStrings.MfaResetSuccessfull;
                // The email is queried after the dialog closes and formatted into the localized
                // message.
                var successEmail = await _userQueries.GetUserEmail(userId);
                ShowSnackbar(string.Format(snackbarMessage, successEmail), TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration));
                break;
            // Failed or not admin.
            case ResetUserMfaStatus.NotAdmin:
            case ResetUserMfaStatus.ResetFailed:
                snackbarMessage = UsersStrings.MfaResetFailed;
                var failureEmail = await _userQueries.GetUserEmail(userId);
                // No duration is passed here, so failures use ShowSnackbar's own default duration.
                ShowSnackbar(string.Format(snackbarMessage, failureEmail));
                break;
            // Reset still in progress.
            case ResetUserMfaStatus.ResetInProgress:
            // An in-progress or unrecognized status shows no snackbar.
            default:
                break;
        }
    }
}
