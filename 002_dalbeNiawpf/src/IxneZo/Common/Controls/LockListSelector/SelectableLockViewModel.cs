using CommunityToolkit.Mvvm.ComponentModel;
using JaldaTra.Application.Locks;

namespace dalbeNia.wpf.IxneZo.Common.Controls.LockListSelector;

/// <summary>
/// A row of the lock lists: the lock, whether it is ticked, its place in the list, the name of the
/// lock group it came with (rows of a group are shown with the group name and are moved only with
/// their group), whether the change still has to be programmed and whether the row warns that its
/// device cannot be moved (the key-blocking group pages set it). Written for the lock lists,
/// which name it.
/// </summary>
public partial class SelectableLockViewModel(LockWithDetails @lock, bool isSelected, int sortOrder) : ObservableObject
{
    [ObservableProperty]
    private bool _isSelected = isSelected;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsGroupNameVisible))]
    private string _groupName = string.Empty;

    [ObservableProperty]
    private bool _isPendingProgramming;

    [ObservableProperty]
    private bool _isWarningVisible;

    public LockWithDetails Lock { get; } = @lock;

    public int SortOrder { get; } = sortOrder;

    public bool IsGroupNameVisible => !string.IsNullOrEmpty(GroupName);
}
