using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using JaldaTra.Application.Blocklists;
using dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;
using JaldaTra.Shared.Keys;
using JaldaTra.Shared.Users;


namespace dalbeNia.wpf.IxneZo.Users;

public partial class KeyFobItemContainerViewModel : ObservableValidatorBase, IDisposable
{
    partial void OnUserSelectedBlocklistGroupChanged(BlocklistGroupSelectionViewModel? value)
    {
        // A cleared selection keeps the current BlocklistGroup rather than resetting it.
        if (value is null) return;

        BlocklistGroup = new BlocklistGroup(value.Id, value.Name);
    }
    
    partial void OnIsKeyFobDeletedChanged(bool value) 
        => IsKeyFobDeleteButtonVisible = !value;

    partial void OnIsKeyFobEditedChanged(bool value)
    {
        // Changes made while _isInitializing is set do not call OnKeyStateChanged; only later
        // changes re-evaluate KeyState.
        if (_isInitializing)
        {
            return;
        }
        
        OnKeyStateChanged(KeyState);
    }

    partial void OnIsKeySourceItemContainerEnabledChanged(bool value)
    {
        // The child view model's enabled state follows this flag.
        KeySourceItemContainerViewModel.IsEnabled = value;
    }

    /// <summary>
    /// When the "save draft" checkbox is checked all other checkboxes should be unchecked
    /// </summary>
    partial void OnIsSaveDraftSelectedChanged(bool value)
    {
        // Only checking the box sets the action type; unchecking leaves
        // SelectedKeyProgramActionType as it was. The three handlers below behave the same way.
        if (value)
        {
            SelectedKeyProgramActionType = KeyProgramActionType.None;
        }
    }
    
    /// <summary>
    /// When the "keep current state" checkbox is checked all other checkboxes should be unchecked
    /// </summary>
    partial void OnIsKeepCurrentStateSelectedChanged(bool value)
    {
        if (value)
        {
            SelectedKeyProgramActionType = KeyProgramActionType.KeepCurrent;
        }
    }

    /// <summary>
    /// When the "program key OTA" checkbox is checked, the other checkboxes should be unchecked
    /// </summary>
    partial void OnIsProgramKeyOtaSelectedChanged(bool value)
    {
        if (value)
        {
            SelectedKeyProgramActionType = KeyProgramActionType.ProgramOta;
        }
    }    

    /// <summary>
    /// When the "program key" checkbox is checked, the other checkboxes should be unchecked
    /// </summary>
    partial void OnIsProgramKeySelectedChanged(bool value)
    {
        if (value)
        {
            SelectedKeyProgramActionType = KeyProgramActionType.Program;
        }
    }

    /// <summary>
    /// The comparison is strict, so usage equal to MemoryLimitPercentage is not full: with a limit
    /// of 90, 90.0 gives false and 90.1 gives true.
    /// </summary>
    partial void OnMemoryUsagePercentageChanged(double value) 
        => IsMemoryFull = value > MemoryLimitPercentage;

    /// <summary>
    /// Update the API locks count
    /// </summary>
    partial void OnLockCountChanged(int value) 
        => ShowLocksButtonText = UsersStrings.ShowWhereKeyHasAccess + $" ({value})";
}
