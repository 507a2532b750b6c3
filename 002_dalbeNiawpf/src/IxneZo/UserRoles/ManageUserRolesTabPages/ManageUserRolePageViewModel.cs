/*
 * Holds the editing page for one role and keeps its child view models (basic information, access
 * times, locks and user permissions) consistent. Property changes on the locks view model trigger
 * a debounced lock time-profile check. Changes to basic information, access times or the access
 * selector trigger a debounced rebuild of permissions and feature items. Changes to the common
 * time-profile collection refresh the selected-item profile trigger and the first profile's remove
 * button directly. UpdateErrorIcons runs these refreshes immediately, without going through the
 * debouncers.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Common.Validators;
using dalbeNia.wpf.Controls.Wizard;
using JaldaTra.Application.Roles;
using JaldaTra.Service.Common;
using JaldaTra.Service.Roles;
using JaldaTra.Shared.Roles;

namespace dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages;

public partial class ManageUserRolePageViewModel : IxneZoControlPageBase
{
    /// <summary>
    /// Separate debouncers keep the lock time-profile check and the permission rebuild on
    /// independent timers.
    /// </summary>
    private readonly IDebouncer _accessPointTimesDebouncer;
    private readonly IDebouncer _userPermissionDebouncer;
    private readonly IRolesHelper _rolesHelper;

    [ObservableProperty] private BasicRoleInformationViewModel _basicRoleInformationPageViewModel = new();

    [ObservableProperty] private AccessTimesViewModel _accessTimesViewModel;

    [ObservableProperty] private LocksViewModel _locksViewModel;

    [ObservableProperty] private UserPermissionViewModel _userPermissionViewModel;

    [ObservableProperty] private int _currentTabIndex;

    [ObservableProperty] private bool _isAccessTimesVisible;
    [ObservableProperty] private bool _shouldTriggerLockTimesValidation;

    public ManageUserRolePageViewModel(IViewModelLocator viewModelLocator, IRolesHelper rolesHelper,
        IDebouncerFactory debouncerFactory)
    {
        _rolesHelper = rolesHelper;
        UserPermissionViewModel = new UserPermissionViewModel(viewModelLocator);
        LocksViewModel = new LocksViewModel(viewModelLocator, rolesHelper) { CanValidateLocks = true };
        AccessTimesViewModel = new AccessTimesViewModel(viewModelLocator, rolesHelper);
        _accessPointTimesDebouncer = debouncerFactory.Create();
        _userPermissionDebouncer = debouncerFactory.Create();
        AccessTimesViewModel.CommonTimeProfilesControlViewModel.TimeProfileViewModels
            .CollectionChanged += OnTimeProfilesCollectionChanged;

        LocksViewModel.PropertyChanged += DebounceCheckLocksTimeProfiles;
        BasicRoleInformationPageViewModel.PropertyChanged += DebounceUserPermissionValidation;
        AccessTimesViewModel.PropertyChanged += DebounceUserPermissionValidation;
        LocksViewModel.LockListSelectorViewModel.AccessSelectorViewModel.PropertyChanged +=
            DebounceUserPermissionValidation;
    }

    [RelayCommand]
    private void AddAndSelectCommonTimeProfile()
    {
        AccessTimesViewModel.AddAndSelectCommonTimeProfile();
    }

    [RelayCommand]
    private void AddAndSelectTimeProfile()
    {
        LocksViewModel.LockListSelectorViewModel.SelectedItemTimeProfilesControlViewModel.AddAndSelectTimeProfile();
    }

    public void UpdateErrorIcons()
    {
        // Flipping the flag always changes its value, so the generated property raises a change
        // notification whatever it held before. UpdateTimeProfilesChanged uses the same toggle.
        ShouldTriggerLockTimesValidation = !ShouldTriggerLockTimesValidation;
        // Runs the permission rebuild directly, bypassing the 100 ms debounce.
        OnUserPermissionsChanged();
        UpdateTimeProfilesChanged();
    }

    public void InitializeUserPermissionViewModel(RoleWithDetails source)
    {
        UserPermissionViewModel.PageState = IxneZoControlPageState.Existing;
        UserPermissionViewModel.RoleType = source.Type;
    }

    private void DebounceCheckLocksTimeProfiles(object? sender, EventArgs e)
    {
        // Every property change on the locks view model passes through this debouncer with a 100
        // ms interval before CheckAllocksTimeProfiles runs.
        _accessPointTimesDebouncer.Debounce(TimeSpan.FromMilliseconds(100), CheckLocksTimeProfiles);
    }

    private void OnTimeProfilesCollectionChanged(object? sender,
        System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        UpdateTimeProfilesChanged();
        CheckLocalTimeProfilesChildren();
    }

    private void UpdateTimeProfilesChanged()
    {
        LocksViewModel.LockListSelectorViewModel.SelectedItemTimeProfilesControlViewModel.CommonTimeProfilesControlViewModel
            .TimeProfileUpdateTrigger =
            !LocksViewModel.LockListSelectorViewModel.SelectedItemTimeProfilesControlViewModel
                .CommonTimeProfilesControlViewModel
                .TimeProfileUpdateTrigger;
    }

    private void CheckLocalTimeProfilesChildren()
    {
        // The first profile can be removed only when other profiles exist. With two profiles its
        // remove button shows; with one it hides.
        var firstTimeProfile = AccessTimesViewModel.CommonTimeProfilesControlViewModel.TimeProfileViewModels.FirstOrDefault();
        if (firstTimeProfile is not null)
        {
            firstTimeProfile.IsRemoveButtonVisible = AccessTimesViewModel.CommonTimeProfilesControlViewModel
                .TimeProfileViewModels.Count != 1;
        }
    }

    private void CheckLocksTimeProfiles()
    {
        LocksViewModel.CheckAllocksTimeProfiles();
    }

    private void DebounceUserPermissionValidation(object? sender, EventArgs e)
    {
        _userPermissionDebouncer.Debounce(TimeSpan.FromMilliseconds(100), OnUserPermissionsChanged);
    }

    private void OnUserPermissionsChanged()
    {
        // Global roles are left untouched: no permissions are re-enabled and no feature items are
        // rebuilt.
        if (UserPermissionViewModel.RoleType == RoleType.Global) return;

        var selectedLocks = LocksViewModel.LockListSelectorViewModel.SelectedLockListViewModel.Locks;
        // The set permissions, the first feature group and the selected accesses are all read
        // before any IsEnabled change. Every feature item then receives these same lists.
        var permissions = UserPermissionViewModel.UserPermissions.Where(x => x.IsSet).Select(x => x.Type).ToList();
        var features = UserPermissionViewModel.UserFeatures.FirstOrDefault();
        var accesses = LocksViewModel.LockListSelectorViewModel.AccessSelectorViewModel.Accesses
            .Where(access => access.IsSelected)
            .Select(access =>
                new JaldaTra.Domain.Roles.UserFeature(access.Name, access.Type)).ToList();
        if (features is not null)
        {
            // The first feature group's items are rebuilt from scratch, one per selected lock.
            // ManageUserRolesPageViewModel.ViewToData reads these items to decide whether a lock
            // gets Remote access.
            features.Items.Clear();
        }

        // With Management set, every other permission is disabled, and each selected lock that
        // lacks Normal gets it inserted at the front of its access types. Without Management, all
        // permissions are enabled and Normal is removed from every selected lock.
        if (permissions.Contains(JaldaTra.Shared.Users.PermissionType.Management))
        {
            UserPermissionViewModel.UserPermissions.ToList()
                .ForEach(x => x.IsEnabled = x.Type == JaldaTra.Shared.Users.PermissionType.Management);
            LocksViewModel.LockListSelectorViewModel.SelectedLockListViewModel.Locks.ToList().ForEach(x =>
            {
                if (!x.AccessesViewModel.AccessTypes.Contains(JaldaTra.Shared.Locks.AccessType.Normal))
                {
                    x.AccessesViewModel.AccessTypes.Insert(0, JaldaTra.Shared.Locks.AccessType.Normal);
                }
                if (features is not null)
                {
                    features.Items.Add(
                        new UserFeatureItem(x.Lock.Id, x.Lock.Name, x.Lock.Serialnumber, permissions, accesses));
                }
            });
        }
        else
        {
            UserPermissionViewModel.UserPermissions.ToList().ForEach(x => x.IsEnabled = true);

            selectedLocks.Where(x => x.AccessesViewModel.AccessTypes.Contains(JaldaTra.Shared.Locks.AccessType.Normal))
                .ToList()
                .ForEach(x => x.AccessesViewModel.AccessTypes.Remove(JaldaTra.Shared.Locks.AccessType.Normal));

            LocksViewModel.LockListSelectorViewModel.SelectedLockListViewModel.Locks.ToList().ForEach(x =>
            {
                if (features is not null)
                {
                    features.Items.Add(
                        new UserFeatureItem(x.Lock.Id, x.Lock.Name, x.Lock.Serialnumber, permissions, accesses));
                }
            });
        }
    }
}
