/*
 * A wizard-page view model that moves locks between an available list and a selected list, either
 * one by one (the Add and Remove commands or a double-click) or as whole groups chosen in a group
 * selector. The constructor resolves the two list view models and the group selector, tags each
 * list with its ListType and subscribes to their events; Dispose removes the same subscriptions.
 * Every move that changes the lists raises PageChanged, and each list's LocksListChanged is
 * forwarded as PageChanged. Locks brought in by a group carry a group name, and the per-lock paths
 * skip such locks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.UserRoles;
using dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages;

namespace dalbeNia.wpf.IxneZo.Common.Controls.LockListSelector;

public partial class LockListSelectorControlViewModel : IxneZoWizardPageBase, IDisposable
{
    public event EventHandler? PageChanged;

    public LockGroupSelectorViewModel LockGroupSelectorViewModel => _lockGroupSelectorViewModel;
    public LockListViewModel AvailableLockListViewModel => _availableLockListViewModel;

    [ObservableProperty] private bool _isAtLeastOneLockRequired;
    [ObservableProperty] private bool _isLockGroupSelectorAvailable;

    [ObservableProperty]

    [NotNull]
    private LockListViewModel? _selectedLockListViewModel;

    /// <summary>
    /// Group documents used to turn selector events back into lock sets by id; empty until
    /// PopulateLockGroups runs, and a selector event whose id is not found here is ignored.
    /// </summary>
    private List<Document> _availableLockGroups = new List<Document>();

    private readonly LockGroupSelectorViewModel _lockGroupSelectorViewModel;
    private readonly LockListViewModel _availableLockListViewModel;

    public LockListSelectorControlViewModel(IViewModelLocator viewModelLocator)
    {
        _availableLockListViewModel = viewModelLocator.Resolve<LockListViewModel>();
        SelectedLockListViewModel = viewModelLocator.Resolve<LockListViewModel>();
        _lockGroupSelectorViewModel = viewModelLocator.Resolve<LockGroupSelectorViewModel>();

        // The handlers read ListType from the event sender to decide which way a lock moves, so
        // the two lists must keep different tags.
        AvailableLockListViewModel.ListType = LockListType.AvailableList;
        SelectedLockListViewModel.ListType = LockListType.SelectedList;

        InitializeEventListeners();
    }

    public override async Task Initialize()
    {
        await base.Initialize();
    }

    public void PopulateLockGroups(List<Document> groups)
    {
        _availableLockGroups = groups;
        LockGroupSelectorViewModel.PopulateLockGroups(groups);
    }

    /// <summary>
    /// Collects the group's locks from both lists by matching lock ids, then puts them all into the
    /// selected list labelled as group locks, and always marks the group as selected in the
    /// selector. Example: for group {A, B, C} with A available, B already added by hand and C in
    /// neither list, locks = [A] and locksToMove = [B]; B is taken out of the selected list and
    /// added back with the group label, A moves across, and the result is true. It is false only
    /// when none of the group's locks are in either list.
    /// </summary>
    public bool AddLockGroup(Document lockGroup)
    {
        var locks = AvailableLockListViewModel.Locks.Where(x =>
                x.Lock != null && lockGroup.GetItems().Any(y => y.Id == x.Lock.Id))
            .ToList();

        var locksToMove = SelectedLockListViewModel.Locks.Where(x =>
                x.Lock != null && lockGroup.GetItems().Any(y => y.Id == x.Lock.Id))
            .ToList();

        foreach (var distributionListLock in locksToMove)
        {
            SelectedLockListViewModel.Locks.Remove(distributionListLock);
        }

        // Locks already in the selected list are removed and added again so they get the group
        // label like the rest.
        locks.AddRange(locksToMove);

        foreach (var distributionListLock in locks)
        {
            distributionListLock.GroupName = UserRoleStrings.ManageUserRole_AccessPointFromGroup;
            SelectedLockListViewModel.Locks.Add(distributionListLock);
            AvailableLockListViewModel.Locks.Remove(distributionListLock);
        }

        LockGroupSelectorViewModel.SetGroupSelected(lockGroup.Id);

        return locks.Any();
    }

    public void UpdateListHeader(string newHeader)
    {
        AvailableLockListViewModel.UpdateListHeader(newHeader);
        SelectedLockListViewModel.UpdateListHeader(newHeader);
    }

    #region Implementation of IDisposable

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!disposing)
        {
            return;
        }

        DisposeEventListeners();
    }

    #endregion

    /// <summary>
    /// Only the selected list enforces the at-least-one rule, so the flag is passed on to it alone.
    /// </summary>
    partial void OnIsAtLeastOneLockRequiredChanged(bool value)
    {
        SelectedLockListViewModel.IsAtLeastOneLockRequired = value;
    }

    private void InitializeEventListeners()
    {
        AvailableLockListViewModel.ItemDoubleClick += LockListViewModelOnItemDoubleClicked;
        SelectedLockListViewModel.ItemDoubleClick += LockListViewModelOnItemDoubleClicked;
        
        AvailableLockListViewModel.LocksListChanged += LockListViewModelOnPageChanged;
        SelectedLockListViewModel.LocksListChanged += LockListViewModelOnPageChanged;
        
        SelectedLockListViewModel.SelectionChange += LockListViewModelOnSelectionChange;
        AvailableLockListViewModel.SelectionChange += LockListViewModelOnSelectionChange;

        LockGroupSelectorViewModel.ItemAdded += LockGroupSelectorViewModelOnLockGroupSelected;
        LockGroupSelectorViewModel.ItemRemoved += LockGroupSelectorViewModelOnLockGroupUnselected;
    }

    private void LockListViewModelOnPageChanged(object? sender, EventArgs e)
    {
        PageChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Both commands depend on what is selected, so their CanExecute is refreshed first; the rest
    /// clears the selection in the list other than the sender, so only one list has a selected item
    /// at a time.
    /// </summary>
    private void LockListViewModelOnSelectionChange(object? sender, SelectionChangedEventArgs args)
    {
        RemoveCommand.NotifyCanExecuteChanged();
        AddCommand.NotifyCanExecuteChanged();

        var list = sender as LockListViewModel;

        switch (list?.ListType)
        {
            case LockListType.SelectedList:
                if (AvailableLockListViewModel.SelectedItem != null &&
                    SelectedLockListViewModel.SelectedItem != null)
                {
                    AvailableLockListViewModel.ClearSelection();
                }

                break;

            case LockListType.AvailableList:
                if (AvailableLockListViewModel.SelectedItem != null &&
                    SelectedLockListViewModel.SelectedItem != null)
                {
                    SelectedLockListViewModel.ClearSelection();
                }

                break;
        }

        // Covers a sender that is not a LockListViewModel or has another ListType: if both lists
        // still have a selection, the selected list is cleared.
        if (AvailableLockListViewModel.SelectedItem != null &&
            SelectedLockListViewModel.SelectedItem != null)
        {
            SelectedLockListViewModel.ClearSelection();
        }
    }

    private void DisposeEventListeners()
    {
        AvailableLockListViewModel.ItemDoubleClick -= LockListViewModelOnItemDoubleClicked;
        SelectedLockListViewModel.ItemDoubleClick -= LockListViewModelOnItemDoubleClicked;
        
        AvailableLockListViewModel.LocksListChanged -= LockListViewModelOnPageChanged;
        SelectedLockListViewModel.LocksListChanged -= LockListViewModelOnPageChanged;
        
        SelectedLockListViewModel.SelectionChange -= LockListViewModelOnSelectionChange;
        AvailableLockListViewModel.SelectionChange -= LockListViewModelOnSelectionChange;

        LockGroupSelectorViewModel.ItemAdded -= LockGroupSelectorViewModelOnLockGroupSelected;
        LockGroupSelectorViewModel.ItemRemoved -= LockGroupSelectorViewModelOnLockGroupUnselected;
    }

    [RelayCommand(CanExecute = nameof(CanRemoveLocks))]
    private void Remove()
    {
        var moved = false;
        // The second Where runs lazily, so each Remove happens during the foreach; the ToList
        // before it takes a snapshot so the collection is not changed while it is being
        // enumerated. Locks whose IsGroupNameVisible is set stay, and only locks that Remove
        // actually took out move to the available list.
        var locks = SelectedLockListViewModel.Locks
            .Where(selectableLock => selectableLock.IsSelected && !selectableLock.IsGroupNameVisible)
            .ToList()
            .Where(selectableLock => SelectedLockListViewModel.Locks.Remove(selectableLock));

        foreach (var selectableLock in locks)
        {
            AvailableLockListViewModel.Locks.Add(selectableLock);
            moved = true;
            selectableLock.IsSelected = false;
        }

        if (moved)
        {
            PageChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    [RelayCommand(CanExecute = nameof(CanAddLocks))]
    private void Add()
    {
        var moved = false;
        var locks = AvailableLockListViewModel.Locks
            .Where(selectableLock => selectableLock.IsSelected)
            .ToList();

        foreach (var selectableLock in locks)
        {
            // A lock already in the selected list is skipped so it is not added twice.
            if (SelectedLockListViewModel.Locks.Contains(selectableLock))
            {
                continue;
            }

            // A lock added by hand gets no group label, so it can later be removed or
            // double-clicked back.
            selectableLock.GroupName = string.Empty;
            SelectedLockListViewModel.Locks.Add(selectableLock);
            AvailableLockListViewModel.Locks.Remove(selectableLock);
            moved = true;
        }

        if (moved)
        {
            PageChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Adds the group's locks and raises PageChanged only when AddLockGroup reports that it found
    /// any of them.
    /// </summary>
    private void LockGroupSelectorViewModelOnLockGroupSelected(
        object? sender,
        SelectableLockGroupViewModel lockGroup)
    {
        var group = _availableLockGroups.FirstOrDefault(g => g.Id == lockGroup.Id);

        if (group != null)
        {
            if (AddLockGroup(group))
            {
                PageChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    private void LockGroupSelectorViewModelOnLockGroupUnselected(
        object? sender,
        SelectableLockGroupViewModel lockGroup)
    {
        var group = _availableLockGroups.FirstOrDefault(g => g.Id == lockGroup.Id);

        if (group == null)
        {
            return;
        }
        
        // If none of the group's locks are in the selected list, nothing moves and PageChanged is
        // not raised.
        var locksAssignedToLockgroup = SelectedLockListViewModel.Locks.Where(x =>
                x.Lock != null && group.GetItems().Any(y => y.Id == x.Lock.Id))
            .ToList();

        if (!locksAssignedToLockgroup.Any())
        {
            return;
        }

        // A lock goes back only when no group in the selector's SelectedItems has its id. Example:
        // with G2 {B} in SelectedItems, unselecting G1 {A, B} moves A back and keeps B. The query
        // runs lazily inside the foreach, but it only reads SelectedItems, not the list being
        // changed.
        var locksNotInOtherSelectedGroups = locksAssignedToLockgroup.Where(l =>
            LockGroupSelectorViewModel.SelectedItems
                .SelectMany(x => x.LockGroup.GetItems())
                .All(lockGroupLock => lockGroupLock.Id != l.Lock.Id));

        foreach (var distributionListLock in locksNotInOtherSelectedGroups)
        {
            distributionListLock.GroupName = string.Empty;
            SelectedLockListViewModel.Locks.Remove(distributionListLock);
            AvailableLockListViewModel.Locks.Add(distributionListLock);
        }

        // Raised whenever the group had locks in the selected list, even if every one of them was
        // kept for another group.
        PageChanged?.Invoke(this, EventArgs.Empty);
    }

    private void LockListViewModelOnItemDoubleClicked(object? sender, SelectableLockViewModel e)
    {
        if (e == null)
        {
            return;
        }

        var list = sender as LockListViewModel;

        // Locks with a group name can only leave through their group, so double-clicking them does
        // nothing.
        if (list == null || !string.IsNullOrEmpty(e.GroupName))
        {
            return;
        }

        // The sender's ListType sets the direction: a double-click in the selected list sends the
        // lock back, and one in the available list adds it without a group label.
        if (list.ListType == LockListType.SelectedList)
        {
            SelectedLockListViewModel.Locks.Remove(e);
            AvailableLockListViewModel.Locks.Add(e);
        }
        else
        {
            e.GroupName = string.Empty;
            SelectedLockListViewModel.Locks.Add(e);
            AvailableLockListViewModel.Locks.Remove(e);
        }

        PageChanged?.Invoke(this, EventArgs.Empty);
    }

    private bool CanAddLocks()
    {
        return AvailableLockListViewModel.Locks.Any(selectableLock => selectableLock.IsSelected);
    }
    
    /// <summary>
    /// Uses the same filter as Remove, so the command is disabled when every selected lock has
    /// IsGroupNameVisible set.
    /// </summary>
    private bool CanRemoveLocks()
    {
        return SelectedLockListViewModel.Locks.Any(selectableLock =>
            selectableLock.IsSelected && !selectableLock.IsGroupNameVisible);
    }
}
