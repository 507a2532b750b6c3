/*
 * Backs a delete dialog hosted in a Material Design DialogHost, exposing a bindable title, button
 * texts and description; Cancel and Confirm close it with false or true.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using MaterialDesignThemes.Wpf;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.DeleteDialog;

public partial class DeleteDialogViewModel : ObservableValidatorBase
{
    private readonly string _dialogIdentifier;

    [ObservableProperty]
    private JaldaTra.Application.Common.Wizards.ActionItem description;
    [ObservableProperty]
    private string dialogTitle;
    [ObservableProperty]
    private string cancelButtonText;
    [ObservableProperty]
    private string confirmButtonText;

    public DeleteDialogViewModel(string dialogIdentifier)
    {
        _dialogIdentifier = dialogIdentifier;
    }

    [RelayCommand]
    private void Cancel() => CloseWithResult(false);

    [RelayCommand]
    private void Confirm() => CloseWithResult(true);

    private void CloseWithResult(bool result)
    {
        // Closes by identifier when that host has an open dialog; otherwise it falls back to
        // DialogHost's generic close command with the same result.
        if (DialogHost.IsDialogOpen(_dialogIdentifier))
            DialogHost.Close(_dialogIdentifier, result);
        else
            DialogHost.CloseDialogCommand.Execute(result, null);
    }
}
