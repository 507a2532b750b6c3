/*
 * Backs a confirmation dialog shown through MaterialDesign's DialogHost. The view binds the title,
 * button texts and description, and the Cancel and Confirm commands close the dialog with false or
 * true as its result.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.Common.Wizards;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.ConfirmationDialog;

[ExcludeFromCodeCoverage]
public partial class ConfirmationDialogViewModel : ObservableObject
{
    [ObservableProperty]
    private string? _title;
    [ObservableProperty]
    private string? _cancelButtonText;
    [ObservableProperty]
    private string? _confirmButtonText;
    [ObservableProperty]
    private ActionItem? _description;
    private string _dialogIdentifier;

    public ConfirmationDialogViewModel(string dialogIdentifier)
    {
        _dialogIdentifier = dialogIdentifier;
    }

    [RelayCommand]
    private void Cancel()
    {
        CloseWithResult(false);
    }

    [RelayCommand]
    private void Confirm()
    {
        CloseWithResult(true);
    }

    private void CloseWithResult(bool result)
    {
        // Closes the host with this identifier if it has a dialog open. Otherwise, falls back to
        // the static close command with no target element.
        if (DialogHost.IsDialogOpen(_dialogIdentifier))
        {
            DialogHost.Close(_dialogIdentifier, result);
            return;
        }

        DialogHost.CloseDialogCommand.Execute(result, null);
    }
}
