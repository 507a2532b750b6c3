/*
 * Backs the locks tab of the user-role editor: it resolves a lock list selector and keeps the tab
 * header showing how many locks are selected. Assigning the selector through its generated
 * property moves the change subscriptions from any previous selector to the new one. Disposing
 * removes those subscriptions and then disposes the selector.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Controls.Wizard.ListControl;
using dalbeNia.wpf.IxneZo.Common.Controls.LockListSelector;
using JaldaTra.Presentation;
using JaldaTra.Shared;

namespace dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages;

public partial class LocksViewModel : ListControlPageTabPageViewModelBase, IDisposable {
    private readonly IViewModelLocator _viewLocator;


    [ObservableProperty] private LockListSelectorControlViewModel _lockListSelectorViewModel;

    public LocksViewModel(IViewModelLocator viewModelLocator) {
        _viewLocator = viewModelLocator;

        Header = SharedStrings.Locks;
        AutomationId = "Locks";

        // Assigning through the generated property runs OnLockListSelectorViewModelChanged, which
        // subscribes the header update to this selector's lists.
        LockListSelectorViewModel = viewModelLocator.Resolve<LockListSelectorControlViewModel>();
        LockListSelectorViewModel.IsAtLeastOneLockRequired = true;
    }

    public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing) {
        if (!disposing) return;
        // Handlers are detached before the selector is disposed, so its lists stop calling back
        // into this tab.
        LockListSelectorViewModel.SelectedLockListViewModel.PropertyChanged -= SelectedLocksChanged;
        LockListSelectorViewModel.AvailableLockListViewModel.PropertyChanged -= SelectedLocksChanged;
        LockListSelectorViewModel.Dispose();
    }

    /// <summary>
    /// Any property change on either list recounts only the selected locks. With 3 selected, the
    /// header becomes the Locks text followed by " (3)"; with none, it is the plain text.
    /// </summary>
    private void SelectedLocksChanged(object sender, EventArgs e) {
        Header = LockListSelectorViewModel.SelectedLockListViewModel.Locks.Count > 0
            ? $"{SharedStrings.Locks} ({LockListSelectorViewModel.SelectedLockListViewModel.Locks.Count})"
            : SharedStrings.Locks;
        OnPropertyChanged(nameof(Header));
    }

    partial void OnLockListSelectorViewModelChanged(LockListSelectorControlViewModel oldValue,
        LockListSelectorControlViewModel newValue) {
        if (oldValue is not null) {
            oldValue.SelectedLockListViewModel.PropertyChanged -= SelectedLocksChanged;
            oldValue.AvailableLockListViewModel.PropertyChanged -= SelectedLocksChanged;
        }

        newValue.SelectedLockListViewModel.PropertyChanged += SelectedLocksChanged;
        newValue.AvailableLockListViewModel.PropertyChanged += SelectedLocksChanged;
        newValue.IsAtLeastOneLockRequired = true;
    }
}
