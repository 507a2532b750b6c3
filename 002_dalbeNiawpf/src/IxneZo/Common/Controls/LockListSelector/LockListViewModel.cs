/*
 * Holds a list of lock entries for a wizard page and shows them through a collection view sorted
 * by lock name with a natural string comparer. Callers fill the list with PopulateLocks, AddLocks
 * or RemoveLocks. Each change to the collection runs LocksCollectionChanged, which rebuilds the
 * count text, raises LocksListChanged and updates the empty-list error flag. Selection made in the
 * view comes in through the SelectionChanged command, which copies it onto each item's IsSelected
 * and passes the event on. Clone gets a new instance from the locator whose new collection holds
 * the same item objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Data;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Devices;
using dalbeNia.wpf.IxneZo.Messages;
using dalbeNia.wpf.IxneZo.UserRoles;
using JaldaTra.Application.Locks;
using JaldaTra.Shared;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace dalbeNia.wpf.IxneZo.Common.Controls.LockListSelector
{
    public partial class LockListViewModel : IxneZoWizardPageBase, ICloneable
    {
        private readonly IMessenger _messenger;
        private readonly IViewModelLocator _viewModelLocator;

        [ObservableProperty] private string _listHeader = SharedStrings.Locks;
        [ObservableProperty] private string _listItemsCountText;
        [ObservableProperty] private bool _showListItemsCountText = true;
        [ObservableProperty] private string _emptyListText = DevicesStrings.NoDevices;
        [ObservableProperty] private bool _showEmptyError;
        /// <summary>
        /// When true, the validator rejects an empty list, and ShowEmptyError can be raised for a
        /// selected-list instance.
        /// </summary>
        [ObservableProperty] private bool _isAtLeastOneLockRequired;

        [CustomValidation(typeof(LockListViewModel), nameof(IsAtLeastOneLockSelected))]
        [ObservableProperty]
        private ObservableCollection<SelectableLockViewModel> _locks;

        [ObservableProperty] private ICollectionView _locksCollectionView;

        public event EventHandler LocksListChanged;
        public event EventHandler<SelectableLockViewModel> ItemDoubleClick;
        public event EventHandler ViewClearRequested;
        public event EventHandler<SelectionChangedEventArgs> SelectionChange;

        public SelectableLockViewModel SelectedItem { get; set; }
        public LockListType ListType { get; set; }

        /// <summary>
        /// Fails only when a lock is required and the given collection is empty. For example, with
        /// IsAtLeastOneLockRequired true and 0 locks it returns InformationMissing; with it false,
        /// even an empty list passes.
        /// </summary>
        public static ValidationResult IsAtLeastOneLockSelected(ObservableCollection<SelectableLockViewModel> locks,
            ValidationContext validationContext)
        {
            // The cast assumes the object being validated is a LockListViewModel.
            var viewModel = (LockListViewModel)validationContext.ObjectInstance;

            if (!viewModel.IsAtLeastOneLockRequired)
            {
                return ValidationResult.Success;
            }

            if (locks.Count == 0)
            {
                return new ValidationResult(SharedStrings.InformationMissing);
            }

            return ValidationResult.Success;
        }

        public LockListViewModel(IMessenger messenger, IViewModelLocator viewModelLocator)
        {
            _messenger = messenger;
            _viewModelLocator = viewModelLocator;
            Locks = new ObservableCollection<SelectableLockViewModel>();
            // The handler is bound to this collection instance, so code that replaces Locks must
            // subscribe the new collection itself, as Clone does.
            Locks.CollectionChanged += (_, _) => LocksCollectionChanged();
            // The cast to CollectionView throws if the default view is not a CollectionView.
            LocksCollectionView = (CollectionView)CollectionViewSource.GetDefaultView(Locks);

            if (LocksCollectionView is ListCollectionView listCollectionView)
            {
                // Sorts the view by lock Name. An item without a Lock compares with a null
                // name.
                listCollectionView.CustomSort = Comparer<SelectableLockViewModel>.Create((x, y) =>
                {
                    var xName = x.Lock?.Name;
                    var yName = y.Lock?.Name;

                    // A new comparer is built for every comparison made during the sort.
                    var stringComparer = new NaturalStringComparer(CultureInfo.CurrentCulture, true);
                    return stringComparer.Compare(xName, yName);
                });
            }

            // Refresh reorders the view so the custom sort takes effect.
            LocksCollectionView.Refresh();
        }

        public override async Task Initialize()
        {
            await base.Initialize();
        }

        public void UpdateListHeader(string newHeader)
        {
            ListHeader = newHeader;
        }

        public void ClearSelection()
        {
            ViewClearRequested?.Invoke(this, EventArgs.Empty);
        }

        public void PopulateLocks(List<LockWithDetails> locks)
        {
            // Clear and each Add raise CollectionChanged, so the handler runs on every step as
            // well as in the call at the end.
            Locks.Clear();
            // Sort orders start at 1, so three locks get 1, 2 and 3.
            var sortOrder = 1;

            foreach (var lockWithDetails in locks)
            {
                Locks.Add(new SelectableLockViewModel(lockWithDetails, false, sortOrder++));
            }

            LocksCollectionChanged();
        }

        public void AddLocks(List<LockWithDetails> locks)
        {
            // New sort orders continue from the current item count.
            var sortOrder = Locks.Count;

            // The filter checks Locks lazily as each item is added. A lock already listed is
            // skipped, and so is a second equal lock within the same input.
            foreach (var lockWithDetails in locks.Where(item => !Locks.Any(x => x.Lock != null && x.Lock.Equals(item))))
            {
                Locks.Add(new SelectableLockViewModel(lockWithDetails, false, sortOrder++));
            }

            LocksCollectionChanged();
        }

        /// <summary>
        /// Matches by Id rather than Equals, and ignores locks that are not listed. Each Remove
        /// raises CollectionChanged, which updates the count and error state.
        /// </summary>
        public void RemoveLocks(List<LockWithDetails> selectedLocks)
        {
            foreach (var selectedLock in selectedLocks)
            {
                var existingLock =
                    Locks.FirstOrDefault(selectableLock =>
                        selectableLock.Lock != null && selectableLock.Lock.Id.Equals(selectedLock.Id));

                if (existingLock == null)
                {
                    continue;
                }

                Locks.Remove(existingLock);
            }
        }

        public object Clone()
        {
            // Apart from the list, only the count text and ListType are copied, so the header, the
            // required flag and the event subscribers stay at the clone's own values.
            var clone = _viewModelLocator.Resolve<LockListViewModel>();
            clone.ListItemsCountText = ListItemsCountText;
            clone.ListType = ListType;

            // The items are the same objects, so selection changes on an item show in both the
            // original and the clone.
            var newLocks = new ObservableCollection<SelectableLockViewModel>();
            foreach (var l in Locks)
                newLocks.Add(l);

            clone.Locks = newLocks;
            clone.Locks.CollectionChanged += (_, _) => clone.LocksCollectionChanged();
            // Runs after ListType is copied so the clone's count text uses the right header.
            clone.LocksCollectionChanged();
            // The clone needs a view of its new collection, because the view its constructor built
            // belongs to the collection it has just replaced.
            clone.LocksCollectionView = (CollectionView)CollectionViewSource.GetDefaultView(clone.Locks);

            if (clone.LocksCollectionView is ListCollectionView listCollectionView)
            {
                listCollectionView.CustomSort = Comparer<SelectableLockViewModel>.Create((x, y) =>
                {
                    var xName = x.Lock?.Name;
                    var yName = y.Lock?.Name;

                    var stringComparer = new NaturalStringComparer(CultureInfo.CurrentCulture, true);
                    return stringComparer.Compare(xName, yName);
                });
            }

            clone.LocksCollectionView.Refresh();

            return clone;
        }


        [RelayCommand]
        private void SelectionChanged(SelectionChangedEventArgs e)
        {
            // The cast throws if the control reports items that are not SelectableLockViewModel.
            foreach (var item in e.AddedItems.Cast<SelectableLockViewModel>())
            {
                item.IsSelected = true;
            }

            foreach (var item in e.RemovedItems.Cast<SelectableLockViewModel>())
            {
                item.IsSelected = false;
            }

            // Tells bindings on Locks that item selection has changed, even though the collection
            // itself has not.
            OnPropertyChanged(nameof(Locks));
            SelectionChange?.Invoke(this, e);
        }

        [RelayCommand]
        private void ShowPremisesFilter()
        {
            _messenger.Send(new ShowPremisesFilterForUserRolesMessage(true));
        }

        [RelayCommand]
        private void ItemDoubleClicked()
        {
            // A double click with nothing selected raises no event.
            if (SelectedItem == null)
            {
                return;
            }

            ItemDoubleClick?.Invoke(this, SelectedItem);
        }

        partial void OnIsAtLeastOneLockRequiredChanged(bool value)
        {
            // Recomputed when the requirement is switched. Turning it on over an empty selected
            // list shows the error, and turning it off clears it.
            ShowEmptyError = value && Locks.Count == 0 && ListType == LockListType.SelectedList;
        }

        private void LocksCollectionChanged()
        {
            // Any ListType other than AvailableList uses the selected header. For example, an
            // available list holding 4 locks shows the available header followed by "(4)".
            ListItemsCountText = ListType == LockListType.AvailableList
                ? $"{UserRoleStrings.ManageUserRole_AccessPoints_AvailableHeader} ({Locks.Count})"
                : $"{UserRoleStrings.ManageUserRole_AccessPoints_SelectedHeader} ({Locks.Count})";

            LocksListChanged?.Invoke(this, EventArgs.Empty);

            // While no lock is required, ShowEmptyError keeps whatever value it already has.
            if (IsAtLeastOneLockRequired)
            {
                ShowEmptyError = Locks.Count == 0 && ListType == LockListType.SelectedList;
            }

            OnPropertyChanged(nameof(Locks));
        }
    }
}
