/*
 * Holds what a dialog for blocking a user's key displays, and closes that dialog with the user's
 * choice. Setting KeyType picks the warning text exposed as BlockKeyText.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Users;
using MaterialDesignThemes.Wpf;
using JaldaTra.Shared.Keys;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.BlockKeyDialog;

public partial class BlockKeyDialogViewModel : ObservableValidatorBase
{
    [ObservableProperty]
    private string? _userName;

    [ObservableProperty]
    private string? _keyId;

    [ObservableProperty]
    private bool _showNote;

    [ObservableProperty]
    private string? _blockKeyText;

    [ObservableProperty]
    private KeyType _keyType;

    /// <summary>
    /// The confirm value is passed to DialogHost's close command, which makes it the result that
    /// the code that opened the dialog receives.
    /// </summary>
    [RelayCommand]
    public void CloseDialog(bool confirm)
    {
        DialogHost.CloseDialogCommand.Execute(confirm, null);
    }

    /// <summary>
    /// Runs from the generated KeyType setter when the value changes, so BlockKeyText follows
    /// KeyType.
    /// </summary>
    partial void OnKeyTypeChanged(KeyType value)
    {
        // Only KeyFob and K5Key have warning text; any other key type throws, so a new KeyType value
        // needs a string here.
        BlockKeyText = value switch
        {
            KeyType.KeyFob => UsersStrings.BlockKeyFob,
            KeyType.K5Key => UsersStrings.BlockK5Key,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }
}
