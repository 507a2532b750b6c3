/*
 * Adds two commands to the users page: one blocks a key belonging to the selected user, the other
 * opens the clear-key dialog. Blocking finds the key and the user, asks for confirmation, calls
 * _keyCommands.CancelKeyClearing, and then reports the outcome in a snackbar sent through the
 * Messenger.
 */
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

    [RelayCommand]
    private async Task BlockKey(Guid keyId)
    {
        // Only keys already loaded for the current user can be acted on; an unknown id ends the
        // command silently.
        Key? key = KeysForCurrentUser.FirstOrDefault(x => x.Id == keyId);
        if (key is null)
        {
            return;
        }

        // The selected user supplies the name shown in the confirmation dialog; with no match,
        // nothing happens.
        UserGridItem? user = Users.FirstOrDefault(x => x.Id == SelectedUserId);
        if (user is null)
        {
            return;
        }

        var res = await GenericDialogHandler.ShowBlockKeyDialog(
            _viewModelLocator,
            user.Name,
            key.Label ?? string.Empty,
            false,
            key.Type);

        // Declining the dialog ends the command before any key command is called.
        if (!res)
        {
            return;
        }

        try
        {
            await _keyCommands.CancelKeyClearing(keyId);

            // Every type other than KeyFob gets the K5 wording.
            string msg = JaldaTra.Shared.Keys.KeyType.KeyFob == key.Type
                ? UsersStrings.BlockKeyFobInitiatedSnackbar
                : UsersStrings.BlockK5KeyInitiatedSnackbar;

            Messenger.Send(new ShowSnackbarMessage(
                string.Format(msg, key.Label),
                false,
                TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration)));
        }
        catch (Exception)
        {
            // Any exception is caught here, so a failure only shows as this snackbar, formatted
            // with the key label.
            string msg = key.Type == JaldaTra.Shared.Keys.KeyType.KeyFob
                ? UsersStrings.BlockKeyFobFailedSnackbar
                : UsersStrings.BlockK5KeyFailedSnackbar;

            Messenger.Send(new ShowSnackbarMessage(string.Format(msg, key.Label), true, null));
        }
    }

    [RelayCommand]
    private async Task ClearKey()
    {
        // No key or user is passed; the dialog works only from the locator.
        await GenericDialogHandler.ShowClearKeyDialog(_viewModelLocator);
    }
}
