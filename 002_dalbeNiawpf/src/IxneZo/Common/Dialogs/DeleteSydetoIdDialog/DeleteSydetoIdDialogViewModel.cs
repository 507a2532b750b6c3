/*
 * Runs a confirmation dialog that deletes the current user's Sydeto ID through
 * IAssociationsProvider. It moves the view through three states (asking, succeeded, failed) by
 * switching which icons, buttons and texts are visible. UserName must be set before
 * InitializeDialog and DeleteSydetoId run, because both messages format it in. Each closing
 * command closes the MaterialDesign DialogHost with a DeleteSydetoIdStatus value, which the code
 * that showed the dialog receives as its result.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using JaldaTra.Application.Common.Wizards;
using JaldaTra.Domain.Associations;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.DeleteSydetoIdDialog;

public partial class DeleteSydetoIdDialogViewModel : ObservableValidatorBase
{
    private readonly IAssociationsProvider _associationsProvider;

    [ObservableProperty]
    private string _messageBeginningPart;

    [ObservableProperty]
    private string _messageEndingPart;

    [ObservableProperty]
    private bool _isNoteVisible;

    [ObservableProperty]
    private bool _isDeleteButtonVisible;

    [ObservableProperty]
    private bool _isCancelButtonVisible;

    [ObservableProperty]
    private bool _isQuestionIconVisible;

    [ObservableProperty]
    private bool _isSuccessIconVisible;

    [ObservableProperty]
    private bool _isLogOutButtonVisible;

    [ObservableProperty]
    private bool _isErrorIconVisible;

    [ObservableProperty]
    private bool _isCloseButtonVisible;

    [ObservableProperty]
    private ActionItem _errorMessage;

    [ObservableProperty]
    private bool _isErrorMessageVisible;

    [ObservableProperty]
    private ActionItem _message;

    [ObservableProperty]
    private ActionItem _note;

    [ObservableProperty]
    private string _userName;

    public DeleteSydetoIdDialogViewModel(IAssociationsProvider associationsProvider)
    {
        _associationsProvider = associationsProvider;
    }

    /// <summary>
    /// Puts the dialog in its asking state; call it before the dialog is shown, since no flags are
    /// set true until then.
    /// </summary>
    public void InitializeDialog()
    {
        // If UserName is still null, string.Format fills its slot with an empty string.
        Message = new ActionItem { Text = string.Format(DialogStrings.DeleteSydetoIdDialog_AskSydetoIdDeletionConfirmation, UserName) };
        Note = new ActionItem { Text = DialogStrings.DeleteSydetoIdDialog_Note };

        IsQuestionIconVisible = true;

        IsDeleteButtonVisible = true;
        IsCancelButtonVisible = true;
    }

    [RelayCommand]
    private void CancelDeleteSydetoId()
    {
        // The null target makes the routed command start from the element with keyboard focus to
        // reach the enclosing DialogHost.
        MaterialDesignThemes.Wpf.DialogHost.CloseDialogCommand.Execute(DeleteSydetoIdStatus.DeletionCancelled, null);
    }

    [RelayCommand]
    private async Task DeleteSydetoId()
    {
        try
        {
            // The state flags below change only after this await completes, so any exception it
            // throws leaves the success state unset and goes to the catch.
            await _associationsProvider.DeleteCurrentUserSydetoId();

            Message = new ActionItem { Text = string.Format(DialogStrings.DeleteSydetoIdDialog_SydetoIdDeleted, UserName) };

            IsQuestionIconVisible = false;
            IsDeleteButtonVisible = false;
            IsCancelButtonVisible = false;

            IsSuccessIconVisible = true;
            IsLogOutButtonVisible = true;
        }
        catch (Exception ex)
        {
            Message = new ActionItem { Text = DialogStrings.DeleteSydetoIdDialog_DeletionFailed };
            // The raw exception text is shown to the user beneath the generic failure message.
            ErrorMessage = new ActionItem { Text = ex.Message };

            IsQuestionIconVisible = false;
            IsDeleteButtonVisible = false;
            IsCancelButtonVisible = false;
            // Note visibility is changed only on failure; the success path leaves it as it was.
            IsNoteVisible = false;

            IsErrorIconVisible = true;
            IsCloseButtonVisible = true;
            IsErrorMessageVisible = true;
        }
    }

    [RelayCommand]
    private void CloseDialogAndLogOut()
    {
        // No logout happens here; the caller must act on the DeletionSucceeded status.
        MaterialDesignThemes.Wpf.DialogHost.CloseDialogCommand.Execute(DeleteSydetoIdStatus.DeletionSucceeded, null);
    }

    [RelayCommand]
    private void CloseDialogWithErrorStatus()
    {
        MaterialDesignThemes.Wpf.DialogHost.CloseDialogCommand.Execute(DeleteSydetoIdStatus.DeletionFailed, null);
    }
}
