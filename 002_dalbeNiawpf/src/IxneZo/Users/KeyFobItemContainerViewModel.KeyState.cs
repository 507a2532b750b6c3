/*
 * Derives the visibility, default selection and enabled state of a key fob editor's action
 * controls from observable state, through the partial change hooks the MVVM toolkit calls when
 * KeyState, BlockingState or BlocklistGroupsFilteredByRoles is set. The key state hook resets
 * every radio button and selection flag, then switches on the programming state and combines
 * IsKeyFobEdited, IsMemoryFull, IsKeyActive and KeyType to choose which options to show. The
 * blocking hook only ever disables controls and shows a warning, and a later KeyState change can
 * turn those controls back on. The blocklist hook rebuilds the selectable group list and picks a
 * selection from it.
 */
using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaldaTra.Application.Blocklists;
using JaldaTra.Domain.Users;
using JaldaTra.Shared.Keys;
using PhoneNumbers;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class KeyFobItemContainerViewModel : ObservableValidatorBase
{

    partial void OnKeyStateChanged(KeyProgrammingState value)
    {
        // Reset to a known baseline so that flags set for an earlier state don't carry over. Each
        // case below only switches on what it needs.
        IsSaveDraftRadioButtonVisible = false;
        IsKeepCurrentStateRadioButtonVisible = false;
        IsProgramKeyOtaRadioButtonVisible = false;
        IsProgramKeyRadioButtonVisible = false;
        IsKeyFobDeleteButtonVisible = false;

        IsSaveDraftSelected = false;
        IsKeepCurrentStateSelected = false;
        IsProgramKeyOtaSelected = false;
        IsProgramKeySelected = false;

        IsKeyActionSelectionVisible = true;

        // Both flags are re-enabled on every state change, which also overrides a disable made by
        // OnBlockingStateChanged.
        IsKeySourceItemContainerEnabled = true;
        IsKeyFobActionsEnabled = true;
        switch (value)
        {
            case KeyProgrammingState.Unknown:
            {
                break;
            }
            case KeyProgrammingState.DraftEmpty:
            {
                // An edited draft offers save-draft, preselected. An unedited one offers
                // keep-current-state instead. Both also get delete and program.
                if (IsKeyFobEdited)
                {
                    IsSaveDraftRadioButtonVisible = true;
                    IsSaveDraftSelected = true;
                }
                else
                {
                    IsKeepCurrentStateRadioButtonVisible = true;
                    IsKeepCurrentStateSelected = true;
                }
                IsKeyFobDeleteButtonVisible = true;
                IsProgramKeyRadioButtonVisible = true;

                break;
            }
            case KeyProgrammingState.Programmed:
            case KeyProgrammingState.PacketsCreated:
            case KeyProgrammingState.PacketsRetrieved:
            case KeyProgrammingState.ProgrammingFailed:
            {
                // Unedited gives keep-current plus program. Edited, active, memory not full and
                // not a KeyFob gives OTA preselected plus program. Edited and inactive with free
                // memory gives keep-current plus program. Edited with full memory leaves every
                // radio button hidden.
                if (IsKeyFobEdited is false)
                {
                    SelectedKeyProgramActionType = KeyProgramActionType.Unknown;
                    IsKeepCurrentStateRadioButtonVisible = true;
                    IsKeepCurrentStateSelected = true;
                    IsProgramKeyRadioButtonVisible = true;
                }
                else if (IsKeyActive && IsMemoryFull is false && KeyType != KeyType.KeyFob)
                {
                    IsProgramKeyOtaSelected = true;
                    IsProgramKeyOtaRadioButtonVisible = true;
                    IsProgramKeyRadioButtonVisible = true;
                }
                else if (IsMemoryFull is false)
                {
                    IsKeepCurrentStateRadioButtonVisible = true;
                    IsKeepCurrentStateSelected = true;
                    IsProgramKeyRadioButtonVisible = true;
                }
                // The source container stays editable only while the key is active, whichever
                // branch ran above.
                IsKeySourceItemContainerEnabled = IsKeyActive;

                break;
            }
            case KeyProgrammingState.DraftOta:
            {
                if (IsKeyFobEdited is false)
                {
                    SelectedKeyProgramActionType = KeyProgramActionType.Unknown;
                    IsKeyActionSelectionVisible = false;
                    IsProgramKeyOtaSelected = false;
                }
                else if (IsMemoryFull is false)
                {
                    if (KeyType != KeyType.KeyFob)
                    {
                        IsProgramKeyOtaSelected = true;
                        IsProgramKeyOtaRadioButtonVisible = true;
                    }
                    else
                    {
                        IsKeepCurrentStateRadioButtonVisible = true;
                        IsKeepCurrentStateSelected = true;
                    }
                    IsProgramKeyRadioButtonVisible = true;
                }
                // For an edited draft the selection area is shown even when memory is full and no
                // option is visible. For an unedited draft this repeats the hide from the first
                // branch.
                IsKeyActionSelectionVisible = IsKeyFobEdited;

                break;
            }
            case KeyProgrammingState.New:
            case KeyProgrammingState.ClearingSuccessful:
            {
                // Options appear only when the key was edited, memory has room and IsKeyEmpty()
                // returns false. A KeyFob gets keep-current where other types get OTA.
                if (IsKeyFobEdited && IsMemoryFull is false && IsKeyEmpty() is false)
                {
                    if (KeyType != KeyType.KeyFob)
                    {
                        IsProgramKeyOtaSelected = true;
                        IsProgramKeyOtaRadioButtonVisible = true;
                    }
                    else
                    {
                        IsKeepCurrentStateRadioButtonVisible = true;
                        IsKeepCurrentStateSelected = true;
                    }
                    IsProgramKeyRadioButtonVisible = true;
                }
                // The action selection stays hidden in these states even when options were made
                // visible above.
                IsKeyActionSelectionVisible = false;

                break;
            }
            case KeyProgrammingState.ProgrammingStarted:
            case KeyProgrammingState.ClearingStarted:
            {
                // While programming or clearing runs, the source is locked and keep-current-state
                // is the only option set, though the selection area is hidden.
                IsKeySourceItemContainerEnabled = false;
                IsKeepCurrentStateSelected = true;
                IsKeepCurrentStateRadioButtonVisible = true;
                IsKeyActionSelectionVisible = false;

                break;
            }
            case KeyProgrammingState.Draft:
            {
                IsSaveDraftSelected = true;
                IsSaveDraftRadioButtonVisible = true;
                IsProgramKeyRadioButtonVisible = true;
                IsKeyActionSelectionVisible = true;
                IsKeyFobDeleteButtonVisible = true;

                break;
            }
            default:
            {
                // For any unlisted state, the flags keep the baseline values set above, and an
                // error dialog names the value.
                var message = $"'{value}' not supported. Report this incident";
                GenericDialogHandler.ShowErrorDialog(DialogStrings.ErrorDialogTitle, message);

                break;
            }
        }
    }

    partial void OnBlockingStateChanged(BlockingState value)
    {
        // Unknown is treated like a blocked key. Any other value leaves every flag untouched, so
        // nothing here re-enables the controls.
        switch (value)
        {
            case BlockingState.BlockingRequested:
            case BlockingState.Blocked:
            case BlockingState.Unknown:
            {
                IsKeySourceItemContainerEnabled = false;
                IsKeyFobActionsEnabled = false;
                IsBlockedKeyWarningVisible = true;

                OnPropertyChanged(nameof(IsKeySourceItemContainerEnabled));
                OnPropertyChanged(nameof(IsKeyFobActionsEnabled));
                OnPropertyChanged(nameof(IsBlockedKeyWarningVisible));
                break;
            }
        }
    }

    partial void OnBlocklistGroupsFilteredByRolesChanged(ObservableCollection<KeyedRecord> value)
    {
        // An empty collection clears the list, hides the selector and returns before First()
        // below, which would throw on an empty sequence.
        if (!value.Any())
        {
            SelectableBlocklistGroups.Clear();
            IsBlocklistGroupSelectionVisible = false;
            return;
        }

        // Once visible, the selector stays visible even if a later collection holds a single
        // group. A single group alone never makes it visible.
        if (!IsBlocklistGroupSelectionVisible)
        {
            IsBlocklistGroupSelectionVisible = value.Count > 1;
        }

        // Ties on count are broken by name. For example, A(5), B(5) and C(2) sort as A, B, C, so
        // A's id is taken.
        var blocklistGroupIdWithMostKeys = value
            .OrderByDescending(x => x.GetCount())
            .ThenBy(x => x.GetName())
            .First()
            .GetId();

        // Replaces the whole collection with one sorted alphabetically by name.
        SelectableBlocklistGroups = value
            .OrderBy(x => x.GetName())
            .Select(x => new BlocklistGroupSelectionViewModel(x.GetId(), x.GetName()))
            .ToObservableCollection();

        // An already assigned group takes priority. If the role filter excluded it, it is appended
        // at the end, outside the alphabetical order, so it can still be shown as selected.
        if (BlocklistGroup is not null)
        {
            UserSelectedBlocklistGroup = SelectableBlocklistGroups
                .SingleOrDefault(b => b.Id == BlocklistGroup.Id);

            if (UserSelectedBlocklistGroup is null)
            {
                SelectableBlocklistGroups.Add(
                    new BlocklistGroupSelectionViewModel(BlocklistGroup.Id, BlocklistGroup.Name));

                UserSelectedBlocklistGroup = SelectableBlocklistGroups.Last();
            }
        }
        else
        {
            // With no assigned group, the default is the group with most keys. It is normally
            // present, since the list was built from the same collection.
            UserSelectedBlocklistGroup = SelectableBlocklistGroups
                .FirstOrDefault(b => b.Id == blocklistGroupIdWithMostKeys);
        }
    }


}
