using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises
{
    /// <summary>
    /// Viewmodel for a lock cell. Keeps track of the selected lock in the combo box and all available locks
    /// for the selection.
    /// </summary>
    public partial class LockRowViewModel : ObservableValidatorBase
    {
        /// <summary>
        /// Fires when an item is selected.
        /// </summary>
        public event EventHandler<SelectedLockEventArgs>? LockSelected;

        /// <summary>
        /// Fires when the locks remove button is clicked.
        /// </summary>
        public event EventHandler<RemovedLockEventArgs>? LockRemoved;

        private readonly LockItemViewModel? _cachedLock;

        /// <summary>
        /// Cached lock that was saved previously.
        /// </summary>
        public LockItemViewModel? CachedLock => _cachedLock;

        /// <summary>
        /// Returns the name of the lock for test automation ids
        /// </summary>
        public string? AutomationId => SelectedLock == null ? "New" : SelectedLock.Name;


        /// <summary>
        /// A list of all the available locks for the grant.
        /// </summary>
        [ObservableProperty]
        private IList<LockItemViewModel> _allLocks = new List<LockItemViewModel>();

        /// <summary>
        /// The select lock.
        /// </summary>
        [ObservableProperty]
        private LockItemViewModel? _selectedLock;

        public LockRowViewModel(List<LockItemViewModel> locks, LockItemViewModel? existingLock = null)
        {
            // Copies the list so later changes to the caller's list do not reach this row; a null
            // list throws.
            AllLocks = locks.ToList();

            if (existingLock != null)
            {
                // A saved lock replaces the offered list with only itself, so the combo box shows
                // no other lock for this row and the passed list is dropped.
                AllLocks = new List<LockItemViewModel> { existingLock };
                SelectedLock = existingLock;
                // Set only here, so CachedLock keeps the saved lock even after SelectedLock
                // changes.
                _cachedLock = existingLock;
            }
        }

        [RelayCommand]
        private void Remove()
        {
            // SelectedLock is null when no lock was picked yet.
            LockRemoved?.Invoke(this, new RemovedLockEventArgs { SelectedLock = SelectedLock, Row = this });
        }

        [RelayCommand]
        private void LockSelectionChanged(SelectionChangedEventArgs args)
        {
            LockItemViewModel? selectedLock = null;
            // AddedItems is empty when the selection is cleared, which reports a null
            // SelectedLock.
            if (args.AddedItems.Count > 0)
            {
                selectedLock = args.AddedItems[0] as LockItemViewModel;
            }

            LockItemViewModel? previouslySelectedLock = null;
            // RemovedItems is empty on the first pick, so PreviouslySelectedLock is null then.
            if (args.RemovedItems.Count > 0)
            {
                previouslySelectedLock = args.RemovedItems[0] as LockItemViewModel;
            }

            LockSelected?.Invoke(this,
                new SelectedLockEventArgs
                {
                    Row = this,
                    PreviouslySelectedLock = previouslySelectedLock,
                    SelectedLock = selectedLock
                });
        }
    }
}
