/*
 * Backs the access-times tab of a user-role page, where the user picks one of three
 * time-restriction modes, with schedule editors for a shared profile set, for access point groups
 * and for single locks. The three mode flags act like radio buttons: setting one to true records
 * the matching AccessTimeType and clears the other two through their setters. Each setter also
 * sets IgnoreValidation on the editors the chosen mode does not use. Locks become entries through
 * CreateAccessPointTimeProfiles and are then registered with the Add methods, which hook their
 * events so that edits reach the owner through AccessTimeUpdated.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Controls.Wizard.ListControl;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Locks;
using JaldaTra.Shared;
using JaldaTra.Shared.Roles;
using AccessTimeType = JaldaTra.Shared.Roles.AccessTimeType;

namespace dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages;

public partial class AccessTimesViewModel : ListControlPageTabPageViewModelBase
{
  /// <summary>
  /// One converter instance is passed to every TimeProfilesControlViewModel this class creates, so
  /// all schedule editors on the tab share it.
  /// </summary>
  private readonly ITimeConverter            _dateTimeHelper;
  private          ObservableCollection<AccessPointGroupTimeProfiles> _accessPointGroupTimeProfiles;
  private          ObservableCollection<AccessPointTimeProfiles>      _accessPointTimeProfiles;
  /// <summary>
  /// The toolkit generates a public property with change notification from this field, and likewise
  /// for the two annotated fields below.
  /// </summary>
  [ObservableProperty]
  private          bool                       _isVisible;
  private          bool                       _isAccessPointGroupsVisible;
  private          bool                       _isNoTimeRestrictionChecked;
  private          bool                       _isSameTimeRestrictionForAllChecked;
  private          bool                       _isSetupTimeRestrictionsForAccessPointGroupsChecked;
  private          AccessPointGroupMenuItemViewModel _menuItemViewModel;
  [ObservableProperty]
  private          AccessTimeType             _accessTimeType;
  [ObservableProperty]
  private          TimeProfilesControlViewModel _commonTimeProfilesControlViewModel;

  public AccessTimesViewModel()
  {
    _dateTimeHelper = new TimeConverter();
    // Writing the field skips the generated setter, so no change notification is raised during
    // construction.
    _commonTimeProfilesControlViewModel = new TimeProfilesControlViewModel(_dateTimeHelper);
    AccessPointGroupTimeProfiles = new ObservableCollection<AccessPointGroupTimeProfiles>();
    AccessPointTimeProfiles      = new ObservableCollection<AccessPointTimeProfiles>();

    // Both collections are still empty here, so only the shared editor has its validation turned
    // off.
    IsNoTimeRestrictionChecked = true; //Default

    // Set after the mode default, so the tab title ends as the plain access-times header whatever
    // OnAccessTimeTypeChanged did.
    Header = SharedStrings.AccessTimes;
    AutomationId = "AccessTimes";
    MenuItemViewModel = new AccessPointGroupMenuItemViewModel { IsSeparator = false, Header = "Duplicate access times to" };
    IsAccessPointGroupsVisible = false;
  }

  public ObservableCollection<AccessPointGroupTimeProfiles> AccessPointGroupTimeProfiles
  {
    // When the field is null, a fresh empty collection is returned but not stored, so anything
    // added to it is not kept.
    get => _accessPointGroupTimeProfiles ?? new ObservableCollection<AccessPointGroupTimeProfiles>();
    set
    {
      // ObservableCollection compares by reference, so assigning the same instance again raises no
      // notification.
      if (Equals(value, _accessPointGroupTimeProfiles)) return;
      _accessPointGroupTimeProfiles = value;
      OnPropertyChanged(nameof(AccessPointGroupTimeProfiles));
    }
  }

  public ObservableCollection<AccessPointTimeProfiles> AccessPointTimeProfiles
  {
    get => _accessPointTimeProfiles ?? new ObservableCollection<AccessPointTimeProfiles>();
    set
    {
      if (Equals(value, _accessPointTimeProfiles)) return;
      _accessPointTimeProfiles = value;
      OnPropertyChanged(nameof(AccessPointTimeProfiles));
    }
  }

  public bool IsAccessPointGroupsVisible
  {
    get => _isAccessPointGroupsVisible;
    set
    {
      if (value == _isAccessPointGroupsVisible) return;
      _isAccessPointGroupsVisible = value;
      OnPropertyChanged(nameof(IsAccessPointGroupsVisible));
    }
  }

  public bool IsNoTimeRestrictionChecked
  {
    get => _isNoTimeRestrictionChecked;
    set
    {
      if (value == _isNoTimeRestrictionChecked) return;
      _isNoTimeRestrictionChecked = value;
      OnPropertyChanged(nameof(IsNoTimeRestrictionChecked));

      // While this flag is true, the shared and group editors ignore validation, since no schedule
      // applies in this mode.
      SetCommonTimeProfilesValidation(value);
      SetGroupsTimeProfilesValidation(  value);

      if (value)
      {
        // None restores the plain tab header, and clearing the other two flags re-enters their
        // setters, whose own validation calls run after the ones above.
        AccessTimeType                                     = AccessTimeType.None;
        IsSameTimeRestrictionForAllChecked                 = false;
        IsSetupTimeRestrictionsForAccessPointGroupsChecked = false;
      }
    }
  }

  public bool IsSameTimeRestrictionForAllChecked
  {
    get => _isSameTimeRestrictionForAllChecked;
    set
    {
      if (value == _isSameTimeRestrictionForAllChecked) return;
      _isSameTimeRestrictionForAllChecked = value;
      OnPropertyChanged(nameof(IsSameTimeRestrictionForAllChecked));

      if (value)
      {
        AccessTimeType                  = AccessTimeType.Common;
        IsNoTimeRestrictionChecked      = false;
        IsSetupTimeRestrictionsForAccessPointGroupsChecked = false;
      }
      // Runs for both true and false, so group editors skip validation only while the shared
      // schedule is the chosen mode.
      SetGroupsTimeProfilesValidation(  value);
    }
  }

  public bool IsSetupTimeRestrictionsForAccessPointGroupsChecked
  {
    get => _isSetupTimeRestrictionsForAccessPointGroupsChecked;
    set
    {
      if (value == _isSetupTimeRestrictionsForAccessPointGroupsChecked) return;
      _isSetupTimeRestrictionsForAccessPointGroupsChecked = value;
      OnPropertyChanged(nameof(IsSetupTimeRestrictionsForAccessPointGroupsChecked));

      if (value)
      {
        AccessTimeType                     = AccessTimeType.Unique;
        IsNoTimeRestrictionChecked         = false;
        IsSameTimeRestrictionForAllChecked = false;
      }
      // Runs for both values, so the shared editor skips validation only while per-group schedules
      // are chosen.
      SetCommonTimeProfilesValidation(value);
    }
  }

  public AccessPointGroupMenuItemViewModel MenuItemViewModel
  {
    // Falls back to an empty item that is not stored when the field is null, so menu items added
    // to it are not kept.
    get => _menuItemViewModel ?? new AccessPointGroupMenuItemViewModel();
    set
    {
      if (Equals(value, _menuItemViewModel)) return;
      _menuItemViewModel = value;
      OnPropertyChanged(nameof(MenuItemViewModel));
    }
  }

  public event EventHandler? AccessTimeUpdated;

  public void AddAccessPointTimeProfile(AccessPointTimeProfiles? accessPointTimeProfiles)
  {
    // Null entries are ignored; otherwise the selection handler is hooked before the entry is
    // added, and the remove-button state is refreshed afterwards.
    if (accessPointTimeProfiles == null) return;
    accessPointTimeProfiles.AccessPointSelectionChanged += AccessPointSelectionChanged;
    AccessPointTimeProfiles.Add(accessPointTimeProfiles);
    accessPointTimeProfiles.TimeProfilesControlViewModel.SetRemoveButtonVisibilityAfterAddOrRemove();
  }

  public void AddNewAccessPointsTimeProfile(AccessPointTimeProfiles accessPointTimeProfiles, List<TimeProfileViewModel>? timeProfiles)
  {
    // A null list counts as empty, and each profile's PropertyChanged is hooked so that edits to
    // it raise AccessTimeUpdated; with a null entry every profile is skipped.
    foreach (var timeProfile in timeProfiles ?? [])
    {
      if (accessPointTimeProfiles == null) continue;
      timeProfile.PropertyChanged += TimeProfilesControlViewModelOnTimeProfilesChanged;
      accessPointTimeProfiles.TimeProfilesControlViewModel.TimeProfiles.Add(timeProfile);
    }

    AddAccessPointTimeProfile(accessPointTimeProfiles);
  }

  public void AddNewCommonTimeProfile(TimeProfileViewModel timeProfileViewModel)
  {
    CommonTimeProfilesControlViewModel.AddTimeProfile(timeProfileViewModel);
    timeProfileViewModel.PropertyChanged += TimeProfilesControlViewModelOnTimeProfilesChanged;
  }

  public AccessPointTimeProfiles CreateAccessPointTimeProfiles(LockWithAccessTimes @lock)
  {
    // Builds an entry for a lock but does not add it to AccessPointTimeProfiles, so callers pass
    // it to one of the Add methods. It starts selected only when the lock already has access
    // times: a lock with two entries starts selected, and one with none starts cleared.
    var accessPointTimeProfiles = new AccessPointTimeProfiles
    {
      AccessPointViewModel = new RoleAccessPointViewModel
      {
        Id   = @lock.Id,
        Name = @lock.Name
      },
      IsAccessPointGroupSelected = @lock.AccessTimes.Any(),
      TimeProfilesControlViewModel =
        new TimeProfilesControlViewModel(_dateTimeHelper)
    };
    // Changes to this editor's profile list raise AccessTimeUpdated.
    accessPointTimeProfiles.TimeProfilesControlViewModel.TimeProfilesChanged += TimeProfilesControlViewModelOnTimeProfilesChanged;
    accessPointTimeProfiles.TimeProfilesControlViewModel.SetRemoveButtonVisibilityAfterAddOrRemove();

    return accessPointTimeProfiles;
  }

  private void SetCommonTimeProfilesValidation(bool shouldValidate) => 
    CommonTimeProfilesControlViewModel.IgnoreValidation = shouldValidate;

  private void SetGroupsTimeProfilesValidation(bool shouldValidate)
  {
    // Reaches only the groups already in the collection, so groups added later keep their own
    // IgnoreValidation value.
    foreach (var groupTimeProfile in AccessPointGroupTimeProfiles)
      groupTimeProfile.TimeProfilesControlViewModel.IgnoreValidation = shouldValidate;
  }

  #region Private Methods

  private void AccessPointSelectionChanged(object sender, bool b)
  {
    // Raised before the sender check, so the owner is notified of every selection change.
    AccessTimeUpdated?.Invoke(this, EventArgs.Empty);

    if (sender is not AccessPointTimeProfiles accessPointTimeProfiles)
      return;

    // A lock left with no schedules after a selection change gets a fresh, empty control. It is
    // subscribed to TimeProfilesChanged the way CreateAccessPointTimeProfiles subscribes its
    // control.
    if (!accessPointTimeProfiles.TimeProfilesControlViewModel.TimeProfiles.Any())
    {
      accessPointTimeProfiles.TimeProfilesControlViewModel = new TimeProfilesControlViewModel(_dateTimeHelper);
      accessPointTimeProfiles.TimeProfilesControlViewModel.TimeProfilesChanged += TimeProfilesControlViewModelOnTimeProfilesChanged;
    }
  }

  /// <summary>
  /// Rebuilds the duplicate-to menu each time it opens. The Where filter is lazy and is enumerated
  /// only after Clear. For groups A, B and C opened on B, the items are: all groups, A, C, a
  /// separator, all locks, then one item per lock name.
  /// </summary>
  [RelayCommand]
  private void AccessPointGroupMenuOpening(AccessPointGroupTimeProfiles groupTimeProfiles)
  {
    var filteredGroupTimePRofiles = AccessPointGroupTimeProfiles.Where(p => p.AccessPointGroupViewModel.Id != groupTimeProfiles.AccessPointGroupViewModel.Id);
    MenuItemViewModel.MenuItems.Clear();
    MenuItemViewModel.MenuItems.Add(new AccessPointGroupMenuItemViewModel
    {
      Header      = UserRoleStrings.UserRolesTimeRestrictionsAllAccessPointGroupsMenuHeader,
      IsSeparator = false
    });
    foreach (var item in filteredGroupTimePRofiles)
    {
      MenuItemViewModel.MenuItems.Add(new AccessPointGroupMenuItemViewModel
      {
        Header = item.AccessPointGroupViewModel.Description,
        IsSeparator  = false
      });
    }
    MenuItemViewModel.MenuItems.Add(new AccessPointGroupMenuItemViewModel
    {
      IsSeparator  = true
    });
    MenuItemViewModel.MenuItems.Add(new AccessPointGroupMenuItemViewModel
    {
      Header       = SharedStrings.AllLocks,
      IsSeparator  = false
    });
    foreach (var item in AccessPointTimeProfiles)
    {
      MenuItemViewModel.MenuItems.Add(new AccessPointGroupMenuItemViewModel
      {
        Header = item.AccessPointViewModel.Name,
        IsSeparator  = false
      });
    }
  }

  /// <summary>
  /// Called by the generated AccessTimeType setter only when the value actually changes; any
  /// restriction mode retitles the tab.
  /// </summary>
  partial void OnAccessTimeTypeChanged(AccessTimeType value)
  {
    Header = value == AccessTimeType.None
      ? SharedStrings.AccessTimes
      : UserRoleStrings.ManageUserRole_AccessTimes_TimeRestrictions;
    AccessTimeUpdated?.Invoke(this, EventArgs.Empty);
  }

  /// <summary>
  /// Handles both TimeProfilesChanged and PropertyChanged, and re-raises the event with this view
  /// model as sender while passing the original event args along.
  /// </summary>
  private void TimeProfilesControlViewModelOnTimeProfilesChanged(object sender, EventArgs e) => 
    AccessTimeUpdated?.Invoke(this, e);

  #endregion
}
