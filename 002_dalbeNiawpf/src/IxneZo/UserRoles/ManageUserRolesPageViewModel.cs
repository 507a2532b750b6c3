/*
 * Backs a wizard list of user roles. It loads every lock, lock group and role, drops lock
 * references that are no longer in the lock catalogue, and turns each role into a
 * ManageUserRolePageViewModel page and back again. InitializeListWizard must run first, because it
 * fills the _locks and _lockGroups caches that DataToView, ViewToData and the pruning predicates
 * read. DataToView sets the name, description, access-time option, lock selection and permission
 * flags, then marks the page Existing. ViewToData returns the stored role for Existing pages. For
 * other pages it rebuilds a RoleWithDetails from the page and folds each directly selected lock
 * into any selected lock group that also contains it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common.Controls.LockListSelector;
using dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages;
using JaldaTra.Application.Locks;
using JaldaTra.Application.Roles;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.Roles;
using JaldaTra.Shared.Users;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.LockGroups;
using JaldaTra.Domain.Roles;

namespace dalbeNia.wpf.IxneZo.UserRoles;

public partial class ManageUserRolesPageViewModel : WizardListPageBase<ManageUserRolePageViewModel, RoleWithDetails>
{
    private readonly IRoleRepository _roleQueries;
    private readonly IRoleLockProjector _rolesHelper;
    private readonly ILockGroupService _lockGroupQueries;
    private readonly ILockRepository _lockQueries;
    private readonly ITimeConverter _dateTimeHelper;
    private readonly IViewModelLocator _viewModelLocator;
    private readonly IDebouncerFactory _debouncerFactory;

    [ObservableProperty]
    private List<ManageUserRolePageViewModel> _existingRoles = [];

    [ObservableProperty]
    private List<ManageUserRolePageViewModel>
        _manageUserRolePagePageViewModels = [];

    /// <summary>
    /// Lock groups and the full lock catalogue, both cached by InitializeListWizard. Until that
    /// runs both lists are empty, so the pruning predicates would treat every lock as missing.
    /// </summary>
    private List<Document> _lockGroups = [];
    private List<LockWithDetails> _locks = [];

    [ObservableProperty] private int _currentTabIndex;

    public ManageUserRolesPageViewModel(
        IViewModelLocator viewModelLocator,
        ILockGroupService lockGroupQueries,
        IRoleRepository roleQueries,
        ILockRepository lockQueries,
        ITimeConverter dateTimeHelper,
        IRoleLockProjector rolesHelper,
        IDebouncerFactory debouncerFactory) : base(SharedStrings.UserRoles, true)
    {
        _roleQueries = roleQueries;
        _lockGroupQueries = lockGroupQueries;
        _lockQueries = lockQueries;
        _dateTimeHelper = dateTimeHelper;
        _viewModelLocator = viewModelLocator;
        _rolesHelper = rolesHelper;
        _debouncerFactory = debouncerFactory;
        UserGuide = UserInterfaceConstants.UserRolesWizardUserGuide;
    }

    public ManageUserRolesPageState State { get; set; }

    public override string GetSingularName()
    {
        return SharedStrings.Role;
    }

    public override string GetPluralName()
    {
        return SharedStrings.Roles;
    }

    /// <summary>
    /// A page with a null or empty title shows the localized new-role title, or an empty string if
    /// that resource is null.
    /// </summary>
    protected override string GetNewPageTitle(ManageUserRolePageViewModel page) =>
        string.IsNullOrEmpty(page.PageTitle)
            ? UserRoleStrings.NewUserRole ?? ""
            : page.PageTitle;

    protected override async Task<IList<RoleWithDetails>> InitializeListWizard()
    {
        // The catalogue is loaded before the roles because the RemoveAll predicates below test
        // against _locks. A role lock whose id is absent from it is removed, both directly on the
        // role and inside each of the role's lock groups.
        _locks = await _lockQueries.GetAllLocks();
        _lockGroups = await _lockGroupQueries.GetAllLockGroups();

        var roles = (await _roleQueries.GetRolesList()).ToList();
        roles.ForEach(x => x.Locks.RemoveAll(LockIsNotExisting));
        roles.ForEach(x => x.LockGroups.ForEach(lockGroup => lockGroup.Locks.RemoveAll(LockGroupLockIsNotExisting)));

        return roles.ToList();
    }

    protected override ManageUserRolePageViewModel DataToView(RoleWithDetails source, bool isNew)
    {
        var view = new ManageUserRolePageViewModel(_viewModelLocator, _rolesHelper, _debouncerFactory);
        view.PageId = source.Id;
        view.PageTitle = source.Name;
        view.BasicRoleInformationPageViewModel.Name = source.Name;

        // A null description becomes an empty string, so the text field never receives null.
        var description = source.Description ?? string.Empty;
        view.BasicRoleInformationPageViewModel.Description = description;

        // All three access-time options are cleared first and the switch then checks at most one.
        // Any AccessTimeType other than None and Common leaves all three unchecked and loads no
        // common profiles.
        view.AccessTimesViewModel.IsNoTimeRestrictionChecked = false;
        view.AccessTimesViewModel.IsSameTimeRestrictionForAllChecked = false;
        view.AccessTimesViewModel.IsSetupTimeRestrictionsForAccessPointGroupsChecked = false;

        switch (source.AccessTimeType)
        {
            case AccessTimeType.None:
                view.AccessTimesViewModel.IsNoTimeRestrictionChecked = true;
                break;
            case AccessTimeType.Common:
                view.AccessTimesViewModel.IsSameTimeRestrictionForAllChecked = true;
                AddNewCommonTimeProfiles(source.CommonAccessTimes, view);
                break;
        }

        view.InitializeUserPermissionViewModel(source);

        // ToList hands the selector a new list rather than the cached _locks instance.
        InitializeLockSelectorViewModel(source, _locks.ToList(), view, _lockGroups);

        // The access-times tab is made visible only when the role ends up with at least one
        // selected lock. Otherwise IsAccessTimesVisible keeps the value the new page started with.
        if (view.LocksViewModel.LockListSelectorViewModel.SelectedLockListViewModel.Locks.Any())
        {
            view.IsAccessTimesVisible = true;
        }

        // Each page permission whose Type matches any permission stored on the role is switched
        // on. For example, a role holding only Management sets IsSet on the Management entry alone
        // and leaves the others as the page created them.
        var userPermissions = view.UserPermissionViewModel.UserPermissions;
        var resultPermissions =
            userPermissions.Where(x => source.Permissions.Select(y => y.GetPermission()).Contains(x.Type));

        foreach (var permission in resultPermissions)
        {
            permission.IsSet = true;
        }

        // Edited is cleared on every permission after the IsSet loop, so a freshly loaded page
        // starts with no permission marked as edited.
        foreach (var userFeature in view.UserPermissionViewModel.UserPermissions)
        {
            userFeature.Edited = false;
        }

        // Existing makes ViewToData return the stored role for this page instead of rebuilding it
        // from the view.
        view.PageState = IxneZoControlPageState.Existing;

        // This runs last so that validation sees the fully populated locks, access times and
        // permissions.
        view.UpdateErrorIcons();
        return view;
    }

    protected override RoleWithDetails ViewToData(ManageUserRolePageViewModel view)
    {
        switch (view.PageState)
        {
            case IxneZoControlPageState.Existing:
                // Existing pages ignore the view and return the stored entity. Single throws if no
                // stored role, or more than one, has the page id.
                return InitialEntities.Single(x => x.Id == view.PageId);
            default:
                // The same access-time list is given to every lock and every lock group. It is
                // empty unless the same-restriction-for-all option is checked.
                var accessTimes = GetAccessTimes(view);

                var locks = view.LocksViewModel.LockListSelectorViewModel.SelectedLockListViewModel.Locks.Select(
                    lockViewModel =>
                    {
                        // This is a copy, so the stored Accesses stay untouched. Access follows
                        // whether the lock's item is selected in the first feature group. For
                        // example, Accesses [Key] with the item selected gives effective
                        // [Key, Remote], and without it gives [Key].
                        var effectiveAccesses = lockViewModel.Lock.AccessTypes.ToList();
                        var selectedFeatureItem = view.UserPermissionViewModel.UserFeatures.FirstOrDefault()?.Items
                            .FirstOrDefault(item => item.Id.Equals(lockViewModel.Lock.Id) && item.IsSelected);

                        if (selectedFeatureItem is not null)
                        {
                            if (!effectiveAccesses.Contains(AccessType.Remote))
                            {
                                effectiveAccesses.Add(AccessType.Remote);
                            }
                        }
                        else if (effectiveAccesses.Contains(AccessType.Remote))
                        {
                            effectiveAccesses.Remove(AccessType.Remote);
                        }

                        // The lock's own AccessTypes are passed as the lock's accesses, and
                        // effectiveAccesses as the accesses in the role.
                        return new LockWithAccessTimes(lockViewModel.Lock.Id, lockViewModel.Lock.Name,
                            lockViewModel.Lock.PlacementCode,
                            lockViewModel.Lock.PremiseId,
                            lockViewModel.Lock.SerialNumber, accessTimes,
                            lockViewModel.Lock.AccessTypes.ToList(),
                            effectiveAccesses);
                    }).ToList();

                // This is built before the return so that the Remove calls inside it have already
                // changed locks. A lock chosen directly that also belongs to a selected group is
                // moved into that group and dropped from the direct list.
                var lockGroups = view.LocksViewModel.LockListSelectorViewModel.LockGroupSelectorViewModel
                    .SelectedItems.Select(selectedLockGroup =>
                    {
                        var lockGroup = selectedLockGroup.LockGroup;

                        return new LockGroupWithAccessTimes(selectedLockGroup.Id,
                            selectedLockGroup.Name, accessTimes, lockGroup.GetItems().Select(lockGroupLock =>
                            {
                                // Single requires every lock of the group to appear exactly once
                                // in the cached catalogue; otherwise it throws.
                                var locksWithAccesses =
                                    _locks.Single(l => l.Id == lockGroupLock.Id);
                                var existingLock = locks.SingleOrDefault(x =>
                                    x.Id == lockGroupLock.Id);
                                if (existingLock != null)
                                {
                                    locks.Remove(existingLock);
                                }

                                // A lock that is also selected directly keeps the accesses
                                // computed for it above. For example, a directly selected L with
                                // lock accesses [Key] and role accesses [Key, Remote] appears in
                                // the group with those same lists and is gone from locks. Other
                                // group locks take the catalogue's AccessTypes for both lists.
                                var lockAccess = existingLock?.AccessTypesInLock.ToList() ??
                                                 locksWithAccesses.AccessTypes.ToList() ??
                                                 [AccessType.Key];
                                var effectiveAccess = existingLock?.AccessTypesInRole.ToList() ??
                                                      locksWithAccesses.AccessTypes.ToList() ??
                                                      [AccessType.Key];
                                return new LockWithAccessTimes(lockGroupLock.Id,
                                    lockGroupLock.Name,
                                    locksWithAccesses.PlacementCode,
                                    locksWithAccesses.PremiseId,
                                    locksWithAccesses.SerialNumber,
                                    accessTimes, lockAccess, effectiveAccess);
                            }).ToList());
                    }).ToList();

                // A new page has no initial role. Its fields not edited here get defaults: no
                // premises or linked roles, assignable and editable, 0 remote-openable locks, no
                // remote open only in the role.
                var initialRole = InitialEntities.SingleOrDefault(x => x.Id == view.PageId);
                // Saved roles are always Basic. Only permissions with IsSet are stored, each
                // marked Allow.
                return new RoleWithDetails(view.PageId, view.BasicRoleInformationPageViewModel.Name,
                    view.BasicRoleInformationPageViewModel.Description,
                    RoleType.Basic,
                    view.AccessTimesViewModel.AccessTimeType, locks, lockGroups,
                    view.UserPermissionViewModel.UserPermissions
                        .Where(x => x.IsSet).Select(x =>
                            new RolePermission(x.Type,
                                JaldaTra.Shared.Users.PermissionValue.Allow, x.Description)).ToList(),
                    initialRole?.Premises ?? new List<Guid>(),
                    initialRole?.LinkedRoles ?? new List<RoleAssignment>(),
                    initialRole?.Assignable ?? true,
                    initialRole?.Editable ?? true,
                    initialRole?.RemoteOpenableLockCount ?? 0,
                    initialRole?.HasRemoteOpenOnlyInRole ?? false);
        }
    }

    /// <summary>
    /// Each call creates a new id. The other defaults match the fallbacks ViewToData uses when no
    /// initial role exists.
    /// </summary>
    protected override RoleWithDetails EmptySeedData()
    {
        return new RoleWithDetails(Guid.NewGuid(), string.Empty, string.Empty, RoleType.Basic,
            AccessTimeType.None, [], [], [], [], [], true, true, 0, false);
    }

    private List<AccessTime> GetAccessTimes(ManageUserRolePageViewModel view)
    {
        // Common profiles are converted only when the same-restriction-for-all option is checked;
        // every other choice yields an empty list.
        return view.AccessTimesViewModel.IsSameTimeRestrictionForAllChecked ? view.AccessTimesViewModel
            .CommonTimeProfilesControlViewModel.TimeProfiles.Select(ConvertTimeProfileToAccessTime).ToList() : [];
    }

    private void AddNewCommonTimeProfiles(List<AccessTime> accessTimes, ManageUserRolePageViewModel viewModel)
    {
        // Existing profiles are cleared only when there is something to load, so an empty list
        // leaves the page's current profiles in place.
        if (accessTimes.Any())
        {
            viewModel.AccessTimesViewModel.CommonTimeProfilesControlViewModel.TimeProfiles.Clear();
        }

        foreach (var timeProfile in accessTimes.Select(ConvertAccessTimeToTimeProfile))
        {
            // The first profile added to the emptied collection gets no remove button and shows
            // its weekdays. Later profiles keep the converter's defaults, so with three access
            // times only the first is changed.
            if (!viewModel.AccessTimesViewModel.CommonTimeProfilesControlViewModel.TimeProfiles.Any())
            {
                timeProfile.IsRemoveButtonVisible = false;
                timeProfile.AreWeekdaysVisible = true;
            }

            viewModel.AccessTimesViewModel.AddNewCommonTimeProfile(timeProfile);
        }
    }

    private TimeProfileViewModel ConvertAccessTimeToTimeProfile(AccessTime accessTime)
    {
        // StartTime is the stored time of day added to today's date, so 08:30 becomes today at
        // 08:30. EndTime goes through the time converter instead.
        var timeProfile = new TimeProfileViewModel(_dateTimeHelper, UserInterfaceConstants.Use24HourClock,
            false)
        {
            StartTime = DateTime.Today.Add(accessTime.StartTime.ToTimeSpan()),
            EndTime = _dateTimeHelper.ToDateTime(accessTime.EndTime),
            IsMondayAllowed = accessTime.Mon,
            IsTuesdayAllowed = accessTime.Tue,
            IsWednesdayAllowed = accessTime.Wed,
            IsThursdayAllowed = accessTime.Thu,
            IsFridayAllowed = accessTime.Fri,
            IsSaturdayAllowed = accessTime.Sat,
            IsSundayAllowed = accessTime.Sun,
            IsRemoveButtonVisible = true,
            AreWeekdaysVisible = false
        };
        return timeProfile;
    }

    private JaldaTra.Domain.Common.AccessTime ConvertTimeProfileToAccessTime(
        TimeProfileViewModel timeProfile)
    {
        // Start and end pass through the time converter to TimeOnly, and the seven weekday flags
        // are copied in Monday-to-Sunday order.
        return new JaldaTra.Domain.Common.AccessTime(
            _dateTimeHelper.ToTimeOnly(timeProfile.StartTime),
            _dateTimeHelper.ToTimeOnly(timeProfile.EndTime), timeProfile.IsMondayAllowed,
            timeProfile.IsTuesdayAllowed, timeProfile.IsWednesdayAllowed, timeProfile.IsThursdayAllowed,
            timeProfile.IsFridayAllowed, timeProfile.IsSaturdayAllowed, timeProfile.IsSundayAllowed);
    }

    /// <summary>
    /// Fills the available list with the whole catalogue and adds those role lock groups whose ids
    /// match an available group, skipping unknown ids. It then moves the role's locks from the
    /// available list to the selected list. Role locks are matched by id against the catalogue, so
    /// a lock missing from it is never selected.
    /// </summary>
    private static void InitializeLockSelectorViewModel(RoleWithDetails role, List<LockWithDetails> locks,
        ManageUserRolePageViewModel currentPage, List<Document> availableLockGroups)
    {
        var existingLocks = locks.Where(x => role.Locks.Select(y => y.Id).Contains(x.Id)).ToList();
        currentPage.LocksViewModel!.LockListSelectorViewModel.AvailableLockListViewModel.PopulateLocks(locks);
        var lockGroupViewModels = role.LockGroups;
        currentPage.LocksViewModel.LockListSelectorViewModel.PopulateLockGroups(availableLockGroups);
        foreach (var lockGroupViewModel in lockGroupViewModels)
        {
            var selectedLockGroup =
                availableLockGroups.FirstOrDefault(x => x.Id == lockGroupViewModel.Id);
            if (selectedLockGroup != null)
            {
                currentPage.LocksViewModel?.LockListSelectorViewModel?.AddLockGroup(selectedLockGroup);
            }
        }

        currentPage.LocksViewModel?.LockListSelectorViewModel?.SelectedLockListViewModel
            .AddLocks(existingLocks);

        currentPage.LocksViewModel?.LockListSelectorViewModel?.AvailableLockListViewModel
            .RemoveLocks(existingLocks);
    }

    private bool LockIsNotExisting(LockWithAccessTimes x)
    {
        // Both predicates run the same id lookup against _locks, scanning it once for each tested
        // lock.
        return !_locks.Select(existingLock => existingLock.Id).Contains(x.Id);
    }

    private bool LockGroupLockIsNotExisting(LockWithAccessTimes x)
    {
        return !_locks.Select(existingLock => existingLock.Id).Contains(x.Id);
    }
}
