/*
 * Drives a wizard step where the user picks which user roles apply to one or more selected private
 * premises. Refresh classifies the selection with ResolveRoleCombination, rebuilds the role rows
 * for that case and subscribes to each row's selection and removal events. Those handlers keep a
 * pool of unassigned role ids in step and call RefreshCollections, which writes the chosen role
 * ids back into each selected premise's LinkedRoleIds. Refresh must run before any row is used,
 * because it sets the premises, the unassigned pool and, for single differing roles, a snapshot of
 * the original assignments that changes how results are written back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Premises.PrivatePremises;
using JaldaTra.Shared;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises;

/// <summary>
///     ViewModel for the private premises role selection step in the wizard.
/// </summary>
public partial class PrivatePremisesRoleSelectorViewModel : ObservableValidatorBase, IDisposable
{
    /// <summary>
    /// Master list of roles. Refresh gives each row its own copies of these items, while
    /// GetAvailableRoles hands out these same instances.
    /// </summary>
    private readonly List<UserRoleItemViewModel>        _allAvailableUserRoles;
    private          List<PrivatePremiseViewModel>?     _privatePremises;
    /// <summary>
    /// Ids of roles that no row currently selects. It is null until the first Refresh, and
    /// GetAvailableRoles treats null as an empty pool.
    /// </summary>
    private          List<Guid> _unassignedUserRoleIds = null!;

    /// <summary>
    /// Snapshot of each premise's roles, keyed by premise Id. It is set only when every premise
    /// holds one role and those roles differ, and RefreshCollections uses it to merge new roles
    /// into the original ones instead of overwriting them.
    /// </summary>
    private Dictionary<Guid, List<Guid>>? _originalPremiseRoleAssignments;

    // -------------------------------------------------------------------------
    // Observable properties
    // -------------------------------------------------------------------------
    [ObservableProperty] private bool _isVaryingAmountOfUserRoles;

    /// <summary>
    /// Replaced as a whole by RefreshCurrentlySelectedUserRoles. Its order follows the rows, and it
    /// keeps a duplicate if two rows select the same role.
    /// </summary>
    [ObservableProperty] private ObservableCollection<Guid> _currentlySelectedUserRoles = [];

    [ObservableProperty] private ObservableCollection<UserRoleRowViewModel> _assignedUserRoles = [];

    [ObservableProperty] private ObservableCollection<LockRowViewModel> _assignedLocks;

    // -------------------------------------------------------------------------
    // Constructor
    // -------------------------------------------------------------------------
    /// <param name="allAvailableUserRoles">
    ///     The full list of user roles that may be assigned to premises.
    /// </param>
    public PrivatePremisesRoleSelectorViewModel(List<UserRoleItemViewModel> allAvailableUserRoles)
    {
        _allAvailableUserRoles = allAvailableUserRoles;
    }

    // -------------------------------------------------------------------------
    // RoleCombination resolution
    // -------------------------------------------------------------------------

    /// <summary>
    ///     Determines how the currently selected premises relate to each other
    ///     from a user-role perspective.
    /// </summary>
    private static RoleCombination ResolveRoleCombination(
        List<PrivatePremiseViewModel> privatePremises
    )
    {
        // An empty or single selection cannot conflict, so it is treated as identical.
        var isSingleSelection = privatePremises.Count is 0 or 1;

        if (isSingleSelection)
        {
            return RoleCombination.SelectionHasIdenticalRoles;
        }

        // Does every selected premise hold exactly one role, with those roles differing?
        if (privatePremises.TrueForAll(x => x.LinkedRoleIds.Count == 1) &&
            privatePremises
                .SelectMany(x => x.LinkedRoleIds)
                .Distinct().Count() >
            1)
        {
            // For example, A {r1} and B {r2} land here, while A {r1} and B {r1} fall through and
            // end as identical.
            return RoleCombination.SelectionHasSingleDifferingRoles;
        }

        // Does any selected premise hold a role that another selected premise lacks?
        var hasDifferingRoles = privatePremises.Any(a =>
            privatePremises
                .Select(b => b.LinkedRoleIds.ToList().TrueForAll(x => a.LinkedRoleIds.Contains(x)))
                .Any(match => !match));

        // The check is true when some premise b holds a role missing from some premise a. For
        // example, A {r1,r2} and B {r1} differ, while A {r1,r2} and B {r2,r1} are identical
        // because order does not matter.
        return hasDifferingRoles ? RoleCombination.SelectionHasDifferingRoles : RoleCombination.SelectionHasIdenticalRoles;
    }

    // -------------------------------------------------------------------------
    // Public API
    // -------------------------------------------------------------------------

    /// <summary>
    ///     Recalculates all derived state based on the new selection of private premises
    ///     and repopulates the row ViewModels accordingly.
    /// </summary>
    /// <param name="privatePremises">The premises currently selected by the user.</param>
    public void Refresh(List<PrivatePremiseViewModel> privatePremises)
    {
        // Unsubscribes and clears the previous rows, so rows from an earlier selection never raise
        // events into this one.
        Dispose();

        _privatePremises = privatePremises;

        var resolvedRoleCombination = ResolveRoleCombination(_privatePremises);

        // Union of the roles held by any selected premise. For example, A {r1} and B {r2} give
        // {r1,r2}.
        var preservedIds = _privatePremises
            .SelectMany(x => x.LinkedRoleIds)
            .Distinct()
            .ToList();

        // Every role outside that union starts out free for new rows.
        _unassignedUserRoleIds = _allAvailableUserRoles
            .Select(x => x.Id).Where(x => !preservedIds.Contains(x))
            .ToList();

        // Clearing the snapshot here makes the identical case fall back to plain overwriting in
        // RefreshCollections.
        _originalPremiseRoleAssignments = null;
        IsVaryingAmountOfUserRoles = false;

        switch (resolvedRoleCombination)
        {
            case RoleCombination.SelectionHasIdenticalRoles:
            {
                AssignedUserRoles = preservedIds.Select(preservedId =>
                {
                    // Each row gets fresh copies, so it offers every free role plus its own
                    // preserved role, sorted by name. Single throws if the preserved id is absent
                    // from the master list.
                    var allItems = _allAvailableUserRoles.Select(y => new UserRoleItemViewModel(y)).ToList();

                    var items = allItems
                        .Where(y => !preservedIds.Contains(y.Id))
                        .Append(allItems.Single(y => y.Id == preservedId))
                        .OrderBy(x => x.Name)
                        .ToList();

                    // SelectedUserRole, CachedUserRole and the listed entry are the same instance
                    // taken from allItems, so the selection matches an item in the row's list.
                    return new UserRoleRowViewModel(items)
                    {
                        SelectedUserRole = allItems.Single(y => y.Id == preservedId),
                        CachedUserRole = allItems.Single(y => y.Id == preservedId),
                        HintAssistText = SharedStrings.LinkedUserRole
                    };
                }).ToObservableCollection();
                break;
            }

            case RoleCombination.SelectionHasSingleDifferingRoles:
            {
                // The snapshot is taken before any change, so RefreshCollections can later add new
                // roles on top of each premise's own role. Duplicate premise Ids would make
                // ToDictionary throw.
                _originalPremiseRoleAssignments = _privatePremises.ToDictionary(
                    x => x.Id,
                    x => x.LinkedRoleIds.ToList()
                );

                var availableUserRoles = _allAvailableUserRoles
                    .Select(y => new UserRoleItemViewModel(y)).ToList();

                // A single empty row offers all roles. Its hint shows how many distinct roles the
                // premises hold, for example 2 for A {r1} and B {r2}.
                AssignedUserRoles.Add(new UserRoleRowViewModel(availableUserRoles)
                {
                    SelectedUserRole = null,
                    HintAssistText = string.Format(ManagePrivatePremisesStrings.ValuesCount, preservedIds.Count)
                });
                break;
            }

            case RoleCombination.SelectionHasDifferingRoles:
            default:
                // Returns early with no rows, no event subscriptions and no empty row, leaving the
                // view to react to the flag.
                IsVaryingAmountOfUserRoles = true;
                return;
        }

        RefreshCurrentlySelectedUserRoles();

        foreach (var item in AssignedUserRoles)
        {
            item.UserRoleSelected += UserRoleSelected;
            item.UserRowRemoved   += UserRowRemoved;
        }

        // Covers the identical case where no premise holds a role. The command subscribes the new
        // row itself, so it is not subscribed twice.
        if (AssignedUserRoles.Count == 0)
        {
            AddAssociatedUserRole();
        }
    }

    public void Dispose()
    {
        // Detaches the handlers before clearing, so no removed row keeps this instance reachable
        // through its events.
        foreach (var row in AssignedUserRoles)
        {
            row.UserRoleSelected -= UserRoleSelected;
            row.UserRowRemoved   -= UserRowRemoved;
        }

        AssignedUserRoles.Clear();
        
        GC.SuppressFinalize(this);
    }

    private void UserRowRemoved(object? sender, RemovedUserRoleEventArgs e)
    {
        switch (e.Row)
        {
            case not null when e.Row.SelectedUserRole != null:
                // Returns the removed row's role to the free pool.
                _unassignedUserRoleIds?.Add(e.Row.SelectedUserRole.Id);
                break;
        }

        switch (e.Row)
        {
            // The last row is never removed, and removing it only marks the page as updated.
            case not null when AssignedUserRoles.Count > 1:
                AssignedUserRoles.Remove(e.Row);
                break;
            case not null:
                PageState = IxneZoControlPageState.Updated;
                break;
        }

        RefreshCollections();
    }

    private ObservableCollection<UserRoleItemViewModel> GetAvailableRoles(UserRoleItemViewModel? extraItem = null)
    {
        // Builds the list from the master items whose ids are in the pool, sorted by name. An
        // extraItem is appended after sorting, so it lands at the end.
        var result = (_unassignedUserRoleIds != null
                ? _allAvailableUserRoles.Where(x => _unassignedUserRoleIds.Contains(x.Id))
                : [])
            .OrderBy(x => x.Name)
            .ToObservableCollection();

        switch (extraItem)
        {
            case not null:
                result.Add(extraItem);
                break;
        }

        return result;
    }

    /// <summary>
    ///     Lets every row filter its roles against the other rows, refreshes
    ///     CurrentlySelectedUserRoles and writes the resulting roles to the selected premises.
    /// </summary>
    private void RefreshCollections()
    {
        foreach (var row in AssignedUserRoles)
        {
            // Runs the rows' FilterUserRoles over the whole row collection after any change, so
            // each row is filtered against the rows as they now stand.
            row.FilterUserRoles(AssignedUserRoles);
        }

        RefreshCurrentlySelectedUserRoles();

        // When there is no snapshot, every premise receives its own copy of the selected ids,
        // which replaces its roles.
        if (_originalPremiseRoleAssignments == null)
        {
            if (_privatePremises != null)
            {
                foreach (var selectedPremise in _privatePremises)
                {
                    selectedPremise.LinkedRoleIds = CurrentlySelectedUserRoles.ToList();
                }
            }

            return;
        }

        // With a snapshot but no rows, every premise loses all of its roles.
        if (AssignedUserRoles.Count == 0)
        {
            if (_privatePremises != null)
            {
                foreach (var selectedPremise in _privatePremises)
                {
                    selectedPremise.LinkedRoleIds = [];
                }
            }

            return;
        }

        var assignedRoleUnion = _originalPremiseRoleAssignments.Values
            .SelectMany(roles => roles)
            .Distinct()
            .ToList();

        // A choice in the first row replaces each premise's differing role. For example, A {r1}
        // and B {r2} with the first row set to r4 both become {r4}.
        if (AssignedUserRoles[0].SelectedUserRole != null)
        {
            if (_privatePremises != null)
            {
                foreach (var selectedPremise in _privatePremises)
                {
                    selectedPremise.LinkedRoleIds = CurrentlySelectedUserRoles.ToList();
                }
            }

            return;
        }

        // With the first row left empty, only the roles that no premise originally held are added
        // to each premise's own roles. For example, A {r1} and B {r2} with r3 selected become
        // {r1,r3} and {r2,r3}.
        var except = CurrentlySelectedUserRoles.Except(assignedRoleUnion).ToList();

        if (_privatePremises != null)
        {
            foreach (var selectedPremise in _privatePremises)
            {
                var mergedRoles = _originalPremiseRoleAssignments[selectedPremise.Id].ToList();
                mergedRoles.AddRange(except);
                selectedPremise.LinkedRoleIds = mergedRoles.Distinct().ToList();
            }
        }
    }

    /// <summary>
    ///     Collects the Guids of roles that are currently selected in at least one row.
    /// </summary>
    private void RefreshCurrentlySelectedUserRoles()
    {
        // Rows without a selection are skipped.
        CurrentlySelectedUserRoles = AssignedUserRoles
            .Where(x => x.SelectedUserRole != null)
            .Select(x => x.SelectedUserRole!.Id)
            .ToObservableCollection();
    }

    /// <summary>
    ///     Called when a row's ComboBox selection changes.  Updates the unassigned-role pool
    ///     and triggers a collection refresh on all rows.
    /// </summary>
    private void UserRoleSelected(object? sender, SelectedUserRoleEventArgs e)
    {
        switch (e)
        {
            case not null when e.SelectedUserRole != null:
                // Removes the new role from the free pool so other rows stop offering it.
                // List.Remove drops only the first matching id.
                _unassignedUserRoleIds?.Remove(e.SelectedUserRole.Id);
                break;
        }

        switch (e)
        {
            case not null when e.PreviouslySelectedUserRole != null:
                // Returns the replaced role to the pool so other rows can offer it again.
                _unassignedUserRoleIds?.Add(e.PreviouslySelectedUserRole.Id);
                break;
        }

        RefreshCollections();
    }

    // -------------------------------------------------------------------------
    // Commands
    // -------------------------------------------------------------------------

    [RelayCommand]
    private void AddAssociatedUserRole()
    {
        // The new row offers only the roles in the free pool, and the generated command exposes
        // this method to the view.
        var userRoleRow = new UserRoleRowViewModel(GetAvailableRoles());

        userRoleRow.UserRoleSelected += UserRoleSelected;
        userRoleRow.UserRowRemoved   += UserRowRemoved;

        AssignedUserRoles.Add(userRoleRow);

        this.PageState = IxneZoControlPageState.Updated;
    }
}
