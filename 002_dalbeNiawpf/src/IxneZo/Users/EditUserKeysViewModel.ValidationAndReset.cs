/*
 * Validates the key setup of a user-edit wizard page, and clears or tears that setup down. Two
 * checks, one for key fobs and one for K5 keys, apply the same rule. When that key kind is
 * selected, every non-deleted key that is active, New or Unknown needs at least one selected
 * source, and a failed check returns a localized message. Reset empties the selections, key lists,
 * role data and access-point summary so the page can be filled again. Dispose removes the
 * messenger registrations and detaches the property and collection handlers.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Messages;
using JaldaTra.Shared;
using JaldaTra.Shared.Keys;
using NodaTime;

namespace dalbeNia.wpf.IxneZo.Users;

public partial class EditUserKeysViewModel : IxneZoWizardPageBase, IDisposable
{
    public LogicValidationResult IsKeyFobCorrectlyConfigured()
    {
        // Starts true, so a list with no keys, or with only deleted keys, passes the check.
        var allNewKeyFobsHaveSources = true;
        if (KeyFobItemContainerViewModels.Any(x => x.IsKeyFobDeleted is false))
        {
            // Deleted keys are skipped, and so are inactive keys that are already programmed. Only
            // active keys, or keys whose state is New (never programmed) or Unknown, must have at least one
            // source selected.
            allNewKeyFobsHaveSources = KeyFobItemContainerViewModels
                .Where(x => x.IsKeyFobDeleted == false)
                .Where(x => x.IsKeyActive || x.KeyState is
                (
                    KeyProgrammingState.New or
                    KeyProgrammingState.Unknown
                ))
                .All(y => y.KeySourceItemContainerViewModel.SelectedKeyItems.Any());
        }

        // The check only applies when key fobs are selected. With IsKeyFobSelected false the
        // result is valid whatever the keys hold; with it true and one active fob that has zero
        // selected sources, it fails with the fob message.
        return !IsKeyFobSelected || allNewKeyFobsHaveSources
            ? new LogicValidationResult(true, string.Empty)
            : new LogicValidationResult(false, UsersStrings.SelectAtLeastOneSourceForEachNewKeyFob);
    }

    public LogicValidationResult IsK5KeyCorrectlyConfigured()
    {
        var allNewK5KeysHaveSources = true;
        if (K5KeyItemContainerViewModels.Any(x => x.IsKeyFobDeleted is false))
        {
            // Uses the same filter as the key fob check: deleted keys are skipped, and of the rest
            // only active, New or Unknown keys must have a selected source.
            allNewK5KeysHaveSources = K5KeyItemContainerViewModels
                .Where(x => x.IsKeyFobDeleted == false)
                .Where(x => x.IsKeyActive || x.KeyState is
                (
                    KeyProgrammingState.New or
                    KeyProgrammingState.Unknown
                ))
                .All(y => y.KeySourceItemContainerViewModel.SelectedKeyItems.Any());
        }

        // If K5 keys are not selected, this always returns valid; if they are, it fails when any
        // filtered key has no source.
        return !IsK5KeySelected || allNewK5KeysHaveSources
            ? new LogicValidationResult(true, string.Empty)
            : new LogicValidationResult(false, UsersStrings.SelectAtLeastOneSourceForEachNewK5Key);
    }

    public bool IsInviteShownForKeyFob()
    {
        return false;
    }


    public void Reset()
    {
        // Set before the selection flags below are cleared, and still set when Reset returns.
        _isRefreshing = true;
        IsPhoneKeySelected = false;
        IsKeyFobSelected = false;
        IsK5KeySelected = false;

        foreach (var keyFobItemContainerViewModel in KeyFobItemContainerViewModels)
        {
            // Each RemoveRequested handler is detached before Clear, because Clear drops the
            // containers without unsubscribing them.
            keyFobItemContainerViewModel.RemoveRequested -= KeyFobItemContainerViewModelOnRemoveRequested;
        }
        KeyFobItemContainerViewModels.Clear();
        KeyFobCount = 0;

        foreach (var keyFobItemContainerViewModel in K5KeyItemContainerViewModels)
        {
            keyFobItemContainerViewModel.RemoveRequested -= K5KeyItemContainerViewModelOnRemoveRequested;
        }
        K5KeyItemContainerViewModels.Clear();
        K5KeyCount = 0;

        // Replaced with a fresh container that has an empty Guid, Unblocked state, and Unknown
        // programming state and key type.
        PhoneKeySourceItemContainerViewModel =
            new KeySourceItemContainerViewModel(Guid.Empty,
                BlockingState.Unblocked,
                KeyProgrammingState.Unknown,
                KeyType.Unknown,
                _messenger);

        SelectedPhoneKeyRoles.Clear();
        AllSelectedRoles.Clear();
        KeySourcesControlViewModel.KeySourceItems.Clear();
        RoleInformationForCombinedShares.Clear();
        OriginallyAssignedRoles.Clear();
        AccessPointsCount = 0;
        AccessPointsSummary = string.Empty;
        _privatePremiseLinkedRoles.Clear();
        _linkedRoleFirstPremisesRole.Clear();
        // Restores the default description text for the page.
        Description = UsersStrings.KeysAndRightsDescription;
    }

    public void Dispose()
    {
        // Removes this view model's registrations for four message types on the shared messenger.
        _messenger.Unregister<RoleSelectionChangedMessage>(this);
        _messenger.Unregister<SelectedPhoneKeySourceItemsChangedMessage>(this);
        _messenger.Unregister<PrivatePremisesSelectionChangedMessage>(this);
        _messenger.Unregister<RoleValidityPeriodChangedMessage>(this);
        PhoneKeySourceItemContainerViewModel.PropertyChanged -= OnContainerPropertyChanged;
        // Detaches OnContainerPropertyChanged only from the source containers of the keys still in
        // the lists at the time of the call.
        foreach (var keyFob in KeyFobItemContainerViewModels)
        {
            keyFob.KeySourceItemContainerViewModel.PropertyChanged -= OnContainerPropertyChanged;
        }

        foreach (var k5Key in K5KeyItemContainerViewModels)
        {
            k5Key.KeySourceItemContainerViewModel.PropertyChanged -= OnContainerPropertyChanged;
        }
        KeyFobItemContainerViewModels.CollectionChanged -= KeyItemContainerViewModelsOnCollectionChanged;
        K5KeyItemContainerViewModels.CollectionChanged -= KeyItemContainerViewModelsOnCollectionChanged;
    }
}
