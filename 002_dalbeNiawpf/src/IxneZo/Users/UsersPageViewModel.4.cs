using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Documents;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using JaldaTra.Application.Keys;
using JaldaTra.Domain;
using JaldaTra.Domain.Users.Get;
using JaldaTra.Presentation;
using dalbeNia.wpf.IxneZo.Common.Controls.OverflowButtonBar;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using dalbeNia.wpf.IxneZo.Messages;
using JaldaTra.Shared.Roles;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class UsersPageViewModel : PremisesFilterPage
{
    /// Used when validating the key number for keys.
    private KeyNumberValidator? _k5KeyNumberValidator;
    /// Used when validating the key number for fobs.
    private KeyNumberValidator? _fobKeyNumberValidator;

    private void HandleDeleteUserFailure(Exception ex)
    {
        Exception? relevantEx = ex;
        if (relevantEx is AggregateException ae)
        {
            // Takes the first inner exception that is not itself an AggregateException. If every
            // inner one is, relevantEx becomes null and the generic message is shown.
            relevantEx = ae.InnerExceptions.Where(x => x is not AggregateException).FirstOrDefault();
        }

        // Only bad-request and unauthorized errors show their own message. Every other type gets
        // the fixed unexpected-error text.
        if (relevantEx is ApiBadRequestException badRequestEx)
        {
            Messenger.Send(new ShowSnackbarMessage(badRequestEx.Message));
        }
        else if (relevantEx is UnauthorizedAccessException unauthorizedEx)
        {
            Messenger.Send(new ShowSnackbarMessage(unauthorizedEx.Message));
        }
        else
        {
            Messenger.Send(new ShowSnackbarMessage(UserInterfaceConstants.UnexpectedErrorMessage));
        }
    }

    [RelayCommand(CanExecute = nameof(CanDeleteUser))]
    private async Task DeleteUser()
    {
        var promptResult = await GenericDialogHandler.ShowDeleteUserDialog(_viewModelLocator, _editedUserState!.UserName);
        // Only an explicit true from the dialog goes on to delete.
        if (promptResult != true)
        {
            return;
        }

#pragma warning disable CS8602 // Dereference of a possibly null reference.
        await _userCommands.Delete(_editedUserState!.UserId)
            .ContinueWith((_) =>
            {
                // The grid is refreshed only when the delete ran to completion.
                UsersGridRefreshSubject.OnNext(new UsersGridRefreshMessage());
            }, TaskContinuationOptions.OnlyOnRanToCompletion)
            .ContinueWith((t) =>
            {
                if (t.Exception is not null)
                {
                    HandleDeleteUserFailure(t.Exception!);
                }
            }, TaskContinuationOptions.OnlyOnFaulted)
            .ConfigureAwait(false);
#pragma warning restore CS8602 // Dereference of a possibly null reference.
    }

    [RelayCommand]
    private async Task BlockKey(Guid keyId)
    {
        Key? key = KeysForCurrentUser.FirstOrDefault(x => x.Id == keyId);
        // An id not among the current user's keys ends the command with no notice.
        if (key is null)
        {
            return;
        }

        UserGridItem? user = Users.FirstOrDefault(x => x.Id == SelectedUserId);
        // The selected user supplies the name shown in the dialog. With none found, nothing
        // happens.
        if (user is null)
        {
            return;
        }

        var res = await GenericDialogHandler.ShowBlockKeyDialog(
            _viewModelLocator,
            user.Name,
            key.Name ?? string.Empty,
            false,
            key.Type);

        if (!res)
        {
            return;
        }

        try
        {
            await _keyCommands.Block(keyId);

            // Every key type other than FobId gets the K5 text.
            string msg = JaldaTra.Shared.Keys.KeyType.FobId == key.Type
                ? UsersStrings.BlockKeyFobInitiatedSnackbar
                : UsersStrings.BlockK5KeyInitiatedSnackbar;

            Messenger.Send(new ShowSnackbarMessage(
                string.Format(msg, key.Name),
                false,
                TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration)));
        }
        catch (Exception)
        {
            string msg = key.Type == JaldaTra.Shared.Keys.KeyType.FobId
                ? UsersStrings.BlockKeyFobFailedSnackbar
                : UsersStrings.BlockK5KeyFailedSnackbar;

            // Unlike the success notice, this passes true and no explicit duration.
            Messenger.Send(new ShowSnackbarMessage(string.Format(msg, key.Name), true));
        }
    }

    [RelayCommand]
    private async Task ClearKey()
    {
        await GenericDialogHandler.ShowClearKeyDialog(_viewModelLocator);
    }
}
