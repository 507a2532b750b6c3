/*
 * Shows the signed-in user's details in a popup and handles its two actions. Initialize fills the
 * full name, initials and email from a User. Log out sends a request over the messenger, and any
 * recipient replies with the result. A failed logout shows a snackbar, with network-specific text
 * when the reply reports no network. Delete only asks for a dialog, and both actions then close
 * the popup.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Login.Messages;
using dalbeNia.wpf.IxneZo.Messages;
using JaldaTra.Application.Users;
using JaldaTra.Shared;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace dalbeNia.wpf.IxneZo.TopBar;

public partial class UserPopupViewModel(IMessenger messenger) : ObservableValidatorBase
{
    private readonly IMessenger _messenger = messenger;

    [ObservableProperty]
    private string _email;

    [ObservableProperty]
    private string _fullname;

    [ObservableProperty]
    private bool _isPopupOpen;

    [ObservableProperty]
    private string _userInitials;

    public void Initialize(User currentUser)
    {
        ParseInitialsAndName(currentUser.FirstName, currentUser.LastName);
        Email = currentUser.Email;
    }

    [RelayCommand]
    private async Task OnLogOutAsync()
    {
        var logOutResponse = await _messenger.Send(new UserLogOutRequest());

        if(!logOutResponse.Logout)
        {
            var message = logOutResponse.NoNetwork ? SharedStrings.LogOutFailedWithNetworkError : SharedStrings.LogOutFailed;
            _messenger.Send(new ShowSnackbarMessage(message));
        }
        // The popup closes whether the logout succeeded or not.
        IsPopupOpen = false;
    }

    [RelayCommand]
    private void DeleteSydetoId()
    {
        _messenger.Send(new ShowDeleteSydetoIdDialogMessage());
        IsPopupOpen = false;
    }

    private void ParseInitialsAndName(string firstName, string lastName)
    {
        Fullname = $"{lastName}, {firstName}";
        // For "Ada" and "Lovelace" this gives "AL" and a Fullname of "Lovelace, Ada"; an empty
        // name makes Substring throw.
        UserInitials = $"{firstName.Substring(0, 1)}{lastName.Substring(0, 1)}";
    }
}
