/*
 * View model for a key-unblock dialog. It holds the user name, key id and key type. It derives the
 * prompt text each time the key type changes, and closes the hosting MaterialDesign dialog with a
 * confirm flag.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using MaterialDesignThemes.Wpf;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs.UnblockKeyDialog;

public partial class UnblockKeyDialogViewModel:ObservableValidatorBase
{
    [ObservableProperty] private string _userName = default!;

    [ObservableProperty] private string _keyId = default!;

    [ObservableProperty] private string _unblockKeyText = default!;
    
    /// <summary>
    /// Set this through the generated KeyType property. Only that property runs OnKeyTypeChanged,
    /// and only when the new value differs. Writing the field directly leaves UnblockKeyText unset.
    /// </summary>
    [ObservableProperty] private KeyType _keyType;
    
    /// <summary>
    /// Called after <see cref="KeyType"/> changes.
    /// Sets <see cref="UnblockKeyText"/> text depending on type of key.
    /// </summary>
    partial void OnKeyTypeChanged(KeyType value)
    {
        switch (value)
        {
            case KeyType.K5Key:
                UnblockKeyText = SharedStrings.UnblockK5Key;
                break;
            case KeyType.KeyFob:
                UnblockKeyText = SharedStrings.UnblockKeyFob;
                break;
            case KeyType.PhoneKey:
            case KeyType.RemoteOpeningKey:
            case KeyType.SnapOpenKey:
            case KeyType.Unknown:
            default:
                // Only K5Key and KeyFob have wording; every other key type throws.
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }


    [RelayCommand]
    public void CloseDialog(bool confirm)
    {
        // A null target routes the command from the focused element to the enclosing DialogHost,
        // which closes and returns confirm.
        DialogHost.CloseDialogCommand.Execute(confirm, null);
    }
}
