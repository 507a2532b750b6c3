/*
 * Commands for the users page: removing a user and resetting MFA pass the selected user id to
 * dialog helpers, while adding and editing open a modal wizard window whose view model raises
 * WizardFinished back here to trigger Refresh.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using MaterialDesignThemes.Wpf;
using Microsoft.Win32;
using JaldaTra.Application;
using JaldaTra.Domain.Users;
using JaldaTra.Domain.Users.Get;
using JaldaTra.Presentation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class UsersPageViewModel : PremisesFilterPage
{

    [RelayCommand]
    private Task RemoveUser()
    {
        return RemoveUserDialog(SelectedUserId);
    }

    [RelayCommand]
    private void EditUser()
    {
        var editUserWizard = _windowLocator.ResolveWindow<EditUserWizard>();
        var editUserWizardViewModel = _viewModelLocator.Resolve<EditUserWizardViewModel>();
        // The wizard gets the selected id before its window is shown.
        editUserWizardViewModel.UserId = SelectedUserId;
        // Detaching before attaching keeps the handler attached at most once if the locator hands
        // back the same view model instance, so one finish never triggers two refreshes.
        editUserWizardViewModel.WizardFinished -= UserWizardFinished;
        editUserWizardViewModel.WizardFinished += UserWizardFinished;

        editUserWizard.DataContext = editUserWizardViewModel;
        // ShowDialog blocks this command until the wizard window closes.
        editUserWizard.ShowDialog();
    }

    [RelayCommand]
    private void AddUser()
    {
        var addUserWizard = _windowLocator.ResolveWindow<AddUserWizard>();
        var addUserWizardViewModel = _viewModelLocator.Resolve<AddUserWizardViewModel>();
        addUserWizardViewModel.WizardFinished -= UserWizardFinished;
        addUserWizardViewModel.WizardFinished += UserWizardFinished;

        addUserWizard.DataContext = addUserWizardViewModel;
        addUserWizard.ShowDialog();
    }

    private void UserWizardFinished(object? sender, EventArgs e)
    {
        // The event handler is synchronous, so the refresh task is started and discarded rather
        // than awaited.
        _ = Refresh();
    }

    [RelayCommand]
    private Task ResetMfaMethod()
    {
        return ResetMfaDialog(SelectedUserId);
    }

    private Task UpdateOverflowButtonBarIsEnabled()
    {
        // Re-enabling the overflow buttons is done by running Init again.
        return Init();
    }

    private void OnBlockKeyMenuItemMouseEnter(object sender, MouseEventArgs e)
    {
        // The submenu is filled for the selected user the first time it is hovered.
        PopulateBlockKeyContextMenu();
    }

}
