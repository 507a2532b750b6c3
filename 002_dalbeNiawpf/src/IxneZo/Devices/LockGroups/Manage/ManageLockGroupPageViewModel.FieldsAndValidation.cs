using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.Controls.Wizard.ListControl;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using JaldaTra.Domain.Locks.Get;
using JaldaTra.Shared;
using dalbeNia.wpf.IxneZo.Common.Controls.LockListSelector;

namespace dalbeNia.wpf.IxneZo.Devices.LockGroups.Manage;

/// <summary>
/// Represents the page view model data for managing or creating lock groups.
/// </summary> 
public partial class ManageLockGroupPageViewModel : ListControlPageViewModelBase, IDisposable
{
    private readonly IDebouncer _pageTitleDebouncer;

    [ObservableProperty]
    private string _locksTabHeader = SharedStrings.Locks;

    [ObservableProperty]
    private string _basicInformationTabHeader = SharedStrings.BasicInformation;

    [ObservableProperty]
    private int _selectedTabIndex;

    [ObservableProperty]
    private string _clearLockSelectionText = string.Empty;

    [ObservableProperty]
    private string _nameHelperText = string.Empty;

    [ObservableProperty]
    private string _descriptionHelperText = string.Empty;

    [ObservableProperty]
    private string _itemsSelectedText = string.Empty;

    [ObservableProperty]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    private string _lockGroupDescription = string.Empty;

    [ObservableProperty]
    [CustomRequired("Validation_Required")]
    [RegexBasedInputValidation(RegexValidationType.Default)]
    [NotifyDataErrorInfo]
    [StringLength(255)]
    private string _name = string.Empty;

    [ObservableProperty]
    private bool _showLocksTabAlertImage;

    [ObservableProperty]
    private bool _showBasicInformationTabAlertImage;

    [ObservableProperty]
    private LockListSelectorControlViewModel _lockListSelectorControlViewModel;

    [ObservableProperty]
    private Guid _id;

    private HashSet<Guid> _originallyLinkedLockIds = [];

    /// <summary>
    /// Represents the page view model data for managing or creating lock groups.
    /// </summary>
    /// <param name="viewModelLocator">The service to locate view models.</param>
    /// <param name="debouncerFactory">The factory to create debouncer instances for property change notifications.</param>
    public ManageLockGroupPageViewModel(
        IViewModelLocator viewModelLocator,
        IDebouncerFactory debouncerFactory)
    {
        _pageTitleDebouncer = debouncerFactory.Create();

        LockListSelectorControlViewModel = viewModelLocator.Resolve<LockListSelectorControlViewModel>();
        LockListSelectorControlViewModel.IsAtLeastOneLockRequired = true;
    }

    /// <summary>
    /// Gets a value indicating whether any locks in this lock group have been programmed.
    /// </summary>
    /// <remarks>
    /// Includes locks that are pending programming (previously unlinked and later linked back).
    /// </remarks>
    public bool HasProgrammedLocks
    {
        get
        {
            // True whenever any lock was originally linked, whatever the current selection.
            if (_originallyLinkedLockIds.Count > 0)
            {
                return true;
            }

            return false;
        }
    }

    /// <inheritdoc/>
    public override bool ValidateAll(bool highlightErrors = false, bool preserveExistingErrors = false)
    {
        // The alert shows only while the user is on another tab. Index 0 is basic information and
        // index 1 is locks.
        ShowBasicInformationTabAlertImage = ValidationHelper
                .ValidateProperty(Name, nameof(Name), this) != ValidationResult.Success
            && SelectedTabIndex != 0;
        
        ShowLocksTabAlertImage = ValidationHelper
                .ValidateProperty(LockListSelectorControlViewModel.SelectedLockListViewModel.Locks,
                    nameof(LockListSelectorControlViewModel.SelectedLockListViewModel.Locks),
                    LockListSelectorControlViewModel.SelectedLockListViewModel) != ValidationResult.Success
            && SelectedTabIndex != 1;

        return base.ValidateAll(highlightErrors, preserveExistingErrors);
    }

    /// <inheritdoc/>
    public override void UpdatePrimaryLabel(string label)
    {
        Name = label;
        // The automation id follows the name as set here.
        AutomationId = Name;
    }

    /// <summary>
    /// Updates whether locks are pending programming based on the original linked state.
    /// </summary>
    public void UpdateLockListProgrammingState()
    {
        foreach (SelectableLockViewModel selectionViewModelDevice in LockListSelectorControlViewModel.SelectedLockListViewModel.Locks)
        {
            // A selected lock needs programming only if it was not linked at the start. With
            // original {A,B}, selected {B,C} and available {A}, C and A are pending and B is not.
            selectionViewModelDevice.IsPendingProgramming = !_originallyLinkedLockIds.Contains(selectionViewModelDevice.Lock.Id);
        }

        foreach (SelectableLockViewModel selectionViewModelDevice in LockListSelectorControlViewModel.AvailableLockListViewModel.Locks)
        {
            // An available lock that was originally linked needs programming to remove it from the
            // group.
            selectionViewModelDevice.IsPendingProgramming = _originallyLinkedLockIds.Contains(selectionViewModelDevice.Lock.Id);
        }

        // When an originally linked lock has been moved back to the available list, it still has
        // to be programmed to drop the group. So the selected list may then be emptied. Otherwise
        // at least one lock stays required.
        bool atLeatOneLockIsPendingProgramming = LockListSelectorControlViewModel.AvailableLockListViewModel.Locks
            .Any(l => _originallyLinkedLockIds.Contains(l.Lock.Id));

        LockListSelectorControlViewModel.SelectedLockListViewModel.IsAtLeastOneLockRequired = !atLeatOneLockIsPendingProgramming;
    }

    /// <summary>
    /// Sets the original locks that were linked to the lock group.
    /// </summary>
    /// <param name="lockGroupLocks">The original locks that linked to the lock group.</param>
    public void SetOriginallyLinkedLockIds(IReadOnlyCollection<LockPlacement> lockGroupLocks)
    {
        // Only Linked and PendingLinkProgramming count as already on the lock. Any other status, or
        // none, leaves the lock out, so selecting it marks it pending.
        _originallyLinkedLockIds = lockGroupLocks
            .Where(l =>
            {
                LockGroupLinkStatus? linkStatus = l.GetLinkStatus();
                return linkStatus == LockGroupLinkStatus.Linked
                       || linkStatus == LockGroupLinkStatus.PendingLinkProgramming;
            })
            .Select(l => l.Id)
            .ToHashSet();
    }

    /// <summary>
    /// Disposes the view model.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Disposes the view model.
    /// </summary>
    /// <param name="disposing">Whether we are disposing or are in the process of disposing.</param>
    protected virtual void Dispose(bool disposing)
    {
        // Called with false there is nothing managed to release.
        if (!disposing)
        {
            return;
        }

        _pageTitleDebouncer.Dispose();
        // Detaching the handler keeps the selector from calling back into this disposed page.
        LockListSelectorControlViewModel.PageChanged -= OnLockSelectorSelectionChanged;
    }

    private void OnLockSelectorSelectionChanged(object? sender, EventArgs e)
    {
        // Only an existing group moves to Updated, which flags unsaved changes. Other states are
        // left unchanged.
        if (PageState is IxneZoControlPageState.Existing)
        {
            PageState = IxneZoControlPageState.Updated;
        }

        UpdateLockListProgrammingState();

        LocksTabHeader = LockListSelectorControlViewModel.SelectedLockListViewModel.Locks.Any()
            ? string.Format(LockGroupsStrings.LocksCount, LockListSelectorControlViewModel.SelectedLockListViewModel.Locks.Count)
            : SharedStrings.Locks;

        // ReSharper disable once ExplicitCallerInfoArgument
        OnPropertyChanged(nameof(LockListSelectorControlViewModel));
    }

    /// <summary>
    /// Detaches the old selector before attaching the new one so page changes are not handled
    /// twice. The new selector also requires at least one lock.
    /// </summary>
    partial void OnLockListSelectorControlViewModelChanged(
        LockListSelectorControlViewModel? oldValue,
        LockListSelectorControlViewModel newValue)
    {
        if (oldValue is not null)
        {
            oldValue.PageChanged -= OnLockSelectorSelectionChanged;
        }

        newValue.PageChanged += OnLockSelectorSelectionChanged;
        newValue.IsAtLeastOneLockRequired = true;
    }

    /// <summary>
    /// Revalidating on every tab switch clears the alert on the tab being entered and raises it on
    /// the one being left.
    /// </summary>
    partial void OnSelectedTabIndexChanged(int value) => ValidateAll();

    partial void OnLockGroupDescriptionChanged(string value)
    {
        DescriptionHelperText = string.IsNullOrEmpty(value)
            ? CommonStrings.Required
            : string.Empty;

        if (PageState is IxneZoControlPageState.Existing)
        {
            PageState = IxneZoControlPageState.Updated;
        }
    }

    partial void OnNameChanged(string value)
    {
        // Debounced so the title does not change on every keystroke. The value captured last is
        // the one applied.
        _pageTitleDebouncer.Debounce(() => PageTitle = value);

        // Whitespace-only counts as missing here. For the description only an empty string does.
        NameHelperText = string.IsNullOrWhiteSpace(value)
            ? CommonStrings.Required
            : string.Empty;

        if (PageState is IxneZoControlPageState.Existing)
        {
            PageState = IxneZoControlPageState.Updated;
        }
    }
}
