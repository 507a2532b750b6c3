/*
 * Keeps a premise's linked locks in step with an editable list of lock-picker rows. Every row
 * draws on one shared set of lock items. This view model handles each row's select and remove
 * events, writes the change into the premise's LinkedLocks and raises LockCountChanged.
 * RefreshAvailableSelections then narrows each row's choices so a lock picked in one row isn't
 * offered in another. Dispose detaches the row handlers and empties the list.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises
{
    public partial class PrivatePremisesLockSelectorViewModel : ObservableValidatorBase, IDisposable
    {
        [ObservableProperty]
        private ObservableCollection<LockRowViewModel> _assignedLocks = new();

        private readonly PrivatePremiseViewModel _privatePremise;
        /// <summary>
        /// Built once in the constructor and handed to every row, so selections and the Except in
        /// RefreshAvailableSelections work on these same item instances.
        /// </summary>
        private readonly List<LockItemViewModel> _locks;
        public event EventHandler? LockCountChanged;

        public PrivatePremisesLockSelectorViewModel(
            PrivatePremiseViewModel privatePremise,
            List<LockSummary> locks)
        {
            _locks = locks.Select(x => new LockItemViewModel(x)).ToList();
            _privatePremise = privatePremise;

            var linkedLocks = privatePremise.GetExternalLocks();

            // One row per external lock; when no item has that Id, Find gives null and the row
            // starts with nothing selected.
            AssignedLocks = linkedLocks
                .Select(linkedLock =>
                new LockRowViewModel(_locks, _locks.Find(x => x.Id == linkedLock.Id)))
                .ToObservableCollection();

            foreach (var row in AssignedLocks)
            {
                row.LockSelected += LockSelected;
                row.LockRemoved += LockRemoved;
            }

            RefreshAvailableSelections();
        }

        [RelayCommand]
        public void AddLock()
        {
            // A new row starts empty; LinkedLocks only changes once the row raises LockSelected.
            var row = new LockRowViewModel(_locks, null);
            row.LockSelected += LockSelected;
            row.LockRemoved += LockRemoved;

            AssignedLocks.Add(row);
            RefreshAvailableSelections();
        }

        public void Dispose()
        {
            foreach (var row in AssignedLocks)
            {
                row.LockSelected -= LockSelected;
                row.LockRemoved -= LockRemoved;
            }
            AssignedLocks.Clear();
        }

        private void LockRemoved(object? sender, RemovedLockEventArgs e)
        {
            AssignedLocks.Remove(e.Row);
            // SingleOrDefault throws if LinkedLocks holds two entries with this Id.
            var privateLock = _privatePremise.LinkedLocks.SingleOrDefault(l => l.Id == e.Row.SelectedLock?.Id);

            if(privateLock is not null)
            {
                _privatePremise.LinkedLocks.Remove(privateLock);
                RefreshAvailableSelections();
            }

            // Raised even when the removed row had no linked lock.
            LockCountChanged?.Invoke(this, EventArgs.Empty);
        }

        private void LockSelected(object? sender, SelectedLockEventArgs e)
        {
            // Clearing a row's choice leaves LinkedLocks unchanged.
            if (e.SelectedLock is null)
            {
                return;
            }

            // The row's earlier choice is dropped first, so switching a row from A to B swaps A's
            // entry for B instead of keeping both.
            var previousLock = _privatePremise.LinkedLocks
                .FirstOrDefault(l => l.Id == e.PreviouslySelectedLock?.Id);

            if (previousLock is not null)
            {
                _privatePremise.LinkedLocks.Remove(previousLock);
            }

            _privatePremise.LinkedLocks.Add(new LockSummary(
                e.SelectedLock.Id,
                e.SelectedLock.Name,
                e.SelectedLock.PlacementCode,
                e.SelectedLock.PremiseId,
                null));
            RefreshAvailableSelections();

            LockCountChanged?.Invoke(this, EventArgs.Empty);
        }

        private void RefreshAvailableSelections()
        {
            // Holds null for each row that has no selection yet.
            var selectedIds = AssignedLocks
                .Select(x => x.SelectedLock)
                .ToList();

            foreach (var row in AssignedLocks)
            {
                var availableLocks = _locks
                    .Except(selectedIds)
                    .ToList();

                // With locks A, B and C, a row holding A gets B, C, A and an empty row gets B, C;
                // the row's own choice is appended so it stays selectable.
                row.AllLocks = row.SelectedLock is not null
                    ? availableLocks.Append(row.SelectedLock).ToObservableCollection()
                    : availableLocks.ToObservableCollection();
            }
        }
    }
}
