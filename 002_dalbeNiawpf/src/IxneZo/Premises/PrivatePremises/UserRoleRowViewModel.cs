/*
 * View model for one row of user-role assignments: it wraps a list of role items in a collection
 * view and raises events when the row's role selection changes, its default flag changes or it is
 * removed. FilterUserRoles takes the whole set of rows and hides from this row's list every role
 * already chosen in another row. Each event carries the row itself and its selected role, so a
 * handler can tell which row fired.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaldaTra.Shared;
using dalbeNia.wpf.Common;

namespace dalbeNia.wpf.IxneZo.Premises.PrivatePremises;

public partial class UserRoleRowViewModel : ObservableValidatorBase
{
    public event EventHandler<SelectedUserRoleEventArgs>? UserRoleSelected;
    public event EventHandler<RemovedUserRoleEventArgs>? UserRowRemoved;
    public event EventHandler<UserRoleIsSelectedByDefaultEventArgs>? UserRoleIsSelectedByDefault;

    [NotifyPropertyChangedFor(nameof(AutomationId))]
    [ObservableProperty]
    public partial UserRoleItemViewModel? SelectedUserRole { get; set; }

    [ObservableProperty]
    public partial ICollectionView? AllUserRolesCollectionView { get; set; }

    private string hintAssistText = SharedStrings.LinkedUserRole;

    public string HintAssistText
    {
        get => hintAssistText;
        set
        {
            // Blank or whitespace-only hint text is stored as null rather than as the given
            // string.
            SetProperty(ref hintAssistText, string.IsNullOrWhiteSpace(value) ? null : value);
        }
    }

    private UserRoleItemViewModel? cachedUserRole;

    public UserRoleItemViewModel? CachedUserRole
    {
        get => cachedUserRole;
        set
        {
            cachedUserRole = value;
        }
    }

    /// <summary>
    /// Falls back to "New" until a role with a non-null name is selected; SelectedUserRole raises
    /// change notification for this property.
    /// </summary>
    public string? AutomationId
    {
        get
        {
            if (SelectedUserRole?.Name is not null)
            {
                return $"{SelectedUserRole.Name}";
            }

            return "New";
        }
    }

    public UserRoleRowViewModel(IList<UserRoleItemViewModel> allUserRoles)
    {
        // The AllUserRoles list, will be filtered in FilterUserRoles()
        AllUserRolesCollectionView = CollectionViewSource.GetDefaultView(allUserRoles);
    }

    public void FilterUserRoles(ObservableCollection<UserRoleRowViewModel> assignedUserRoles)
    {
        if (AllUserRolesCollectionView == null)
        {
            return;
        }

        // This row's own selection is left out of the set, so its current role stays visible in
        // its own list. Example: rows holding A, B and this row holding A give the set {B}, so A
        // is still listed here.
        var selectedUserRoles = assignedUserRoles
                                .Where(row => row.SelectedUserRole is not null && !row.SelectedUserRole.Equals(SelectedUserRole))
                                .Select(row => row.SelectedUserRole).ToHashSet();

        // Also update the filter predicate to exclude all assigned user roles from the list.
        AllUserRolesCollectionView.Filter = item =>
        {
            // Items that are not role view models are always hidden.
            if (item is not UserRoleItemViewModel userRole)
            {
                return false;
            }

            return !selectedUserRoles.Contains(userRole);
        };

        AllUserRolesCollectionView.Refresh();
    }

    [RelayCommand]
    private void IsSelectedByDefaultChanged()
    {
        UserRoleIsSelectedByDefault?.Invoke(this, new UserRoleIsSelectedByDefaultEventArgs { Row = this, SelectedUserRole = SelectedUserRole });
    }

    [RelayCommand]
    private void Remove()
    {
        UserRowRemoved?.Invoke(this, new RemovedUserRoleEventArgs { Row = this, SelectedUserRole = SelectedUserRole });
    }

    [RelayCommand]
    private void UserRoleSelectionChanged(SelectionChangedEventArgs? args)
    {
        // With no event arguments no selection event is raised.
        if (args is null)
        {
            return;
        }

        // Only the first added and first removed items are reported; an item that is not a role
        // view model is passed on as null.
        var addedItem = args.AddedItems.Count > 0 ? args.AddedItems[0] as UserRoleItemViewModel : null;
        var removedItem = args.RemovedItems.Count > 0 ? args.RemovedItems[0] as UserRoleItemViewModel : null;

        UserRoleSelected?.Invoke(this, new SelectedUserRoleEventArgs
        {
            Row = this, SelectedUserRole = addedItem, PreviouslySelectedUserRole = removedItem
        });
    }
}
