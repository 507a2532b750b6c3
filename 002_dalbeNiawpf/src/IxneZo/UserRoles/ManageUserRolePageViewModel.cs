/*
 * Builds and coordinates a role-editing page made of four tab view models, created in a fixed
 * order: basic role information, locks, access times and user permissions. The constructor fills
 * TabPages and subscribes to the tabs' events. The typed accessors then read the tabs back by
 * position. A name change sets the page title. Access-time and permission changes move an Existing
 * page to Updated. Changes to the selected locks toggle the access-times tab and pass added or
 * removed locks on to the permissions tab. Dispose detaches the four handlers again.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.Controls.Wizard.ListControl;
using dalbeNia.wpf.IxneZo.Common.Controls.LockListSelector;
using dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages;
using JaldaTra.Application.Roles;
using JaldaTra.Shared;
using JaldaTra.Shared.Users;

namespace dalbeNia.wpf.IxneZo.UserRoles;

public partial class ManageUserRolePageViewModel : ListControlPageViewModelWithTabsBase, IDisposable
{
    /// <summary>
    /// Supplies the projected lock permission entries read in InitializeUserPermissionViewModel,
    /// and is also handed to the permissions tab.
    /// </summary>
    private readonly IRoleLockProjector _rolesHelper;
    [ObservableProperty] private bool _isAccessTimesVisible;

    public ManageUserRolePageViewModel(IViewModelLocator viewModelLocator, IRoleLockProjector rolesHelper,
        IDebouncerFactory debouncerFactory)
    {
        var accessTimesViewModel = viewModelLocator.Resolve<AccessTimesViewModel>();
        _rolesHelper = rolesHelper;
        // The order here is a rule: the accessors below read slots 0 to 3, and moving an entry
        // makes the matching accessor throw InvalidOperationException.
        TabPages =
        [
            new BasicRoleInformationViewModel(debouncerFactory),
            new LocksViewModel(viewModelLocator),
            accessTimesViewModel,
            new UserPermissionsViewModel(_rolesHelper)
        ];

        // These subscriptions go through the typed accessors, so they must come after TabPages is
        // assigned.
        AccessTimesViewModel.AccessTimeUpdated += AccessTimesViewModelOnAccessTimeUpdated;
        BasicRoleInformationPageViewModel.NameChanged += OnRoleNameChanged;
        // The handler is attached to the Locks collection instance that the selected lock list
        // holds at construction time.
        LocksViewModel.LockListSelectorViewModel.SelectedLockListViewModel.Locks.CollectionChanged +=
            OnLocksCollectionChanged;
        UserPermissionViewModel.PermissionsChanged += OnPermissionsChanged;
    }

    public BasicRoleInformationViewModel BasicRoleInformationPageViewModel
    {
        // The as cast yields null for a missing or wrongly typed tab, which the throw turns into
        // an immediate error instead of a later null reference.
        get => TabPages[0] as BasicRoleInformationViewModel ??
               throw new InvalidOperationException($"{nameof(BasicRoleInformationPageViewModel)} cannot be null");
    }

    public LocksViewModel LocksViewModel
    {
        get => TabPages[1] as LocksViewModel ??
               throw new InvalidOperationException($"{nameof(LocksViewModel)} cannot be null");
    }

    public AccessTimesViewModel AccessTimesViewModel
    {
        get => TabPages[2] as AccessTimesViewModel ??
               throw new InvalidOperationException($"{nameof(AccessTimesViewModel)} cannot be null");
    }

    public UserPermissionsViewModel UserPermissionViewModel
    {
        get => TabPages[3] as UserPermissionsViewModel ??
               throw new InvalidOperationException($"{nameof(UserPermissionViewModel)} cannot be null");
    }

    /// <summary>
    /// The tab is visible only while at least one lock is selected, so removing the last lock hides
    /// it and adding the first one shows it again.
    /// </summary>
    private static void ToggleAccessTimesTabVisibility(ManageUserRolePageViewModel page)
    {
        page.AccessTimesViewModel.IsVisible = page.LocksViewModel.LockListSelectorViewModel.SelectedLockListViewModel
            .Locks.Count > 0;
    }

    /// <summary>
    /// The primary label is stored as the role name on the basic information tab.
    /// </summary>
    public override void UpdatePrimaryLabel(string label)
    {
        BasicRoleInformationPageViewModel.Name = label;
    }

    public void InitializeUserPermissionViewModel(RoleWithDetails source)
    {
        // Only the mobile-device and mobile lock-programming entries become permission items; other
        // feature types are skipped. The mobile-device item is added but hidden.
        foreach (var (featureType, value, description) in _rolesHelper.ProjectRoleLocks())
        {
            switch (featureType)
            {
                // A null description becomes an empty string, and IsSet is true only for
                // PermissionValue.Allow; any other value leaves it false.
                case PermissionType.UserCanChangeMobileDevice:
                {
                    var item = new UserPermissionViewModel(featureType)
                    {
                        Description = description ?? string.Empty,
                        IsVisible = false,
                        IsSet = value == PermissionValue.Allow
                    };
                    UserPermissionViewModel.UserPermissions.Add(item);

                    break;
                }

                case PermissionType.CanProgramRoleLocksMobile:
                {
                    // Unlike the mobile-device item, this one is shown and carries an info title
                    // plus two ability lines.
                    var item = new UserPermissionViewModel(featureType)
                    {
                        PermissionInfoTitle = SharedStrings.UserRolesPermissionInfoHeader,
                        Description = description ?? string.Empty,
                        IsVisible = true,
                        IsSet = value == PermissionValue.Allow,
                        PermissionAbilities =
                        [
                            SharedStrings.UserRolePermissionProgramLocksForTheRole,
                            SharedStrings.UserRolePermissionReadAuditTrailsForTheRole
                        ]
                    };

                    UserPermissionViewModel.UserPermissions.Add(item);

                    break;
                }
            }
        }

        // Runs after the items have been added, so the role's own features are applied to a list
        // that is already filled.
        UserPermissionViewModel.InitializeRoleFeatures(source);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Work is done only when disposing is true, and the basic information tab is the only tab
    /// disposed here.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            LocksViewModel.LockListSelectorViewModel.SelectedLockListViewModel.Locks.CollectionChanged -=
                OnLocksCollectionChanged;
            BasicRoleInformationPageViewModel.NameChanged -= OnRoleNameChanged;
            BasicRoleInformationPageViewModel.Dispose();
            UserPermissionViewModel.PermissionsChanged -= OnPermissionsChanged;
            AccessTimesViewModel.AccessTimeUpdated -= AccessTimesViewModelOnAccessTimeUpdated;
        }
    }

    private void AccessTimesViewModelOnAccessTimeUpdated(object? sender, EventArgs e)
    {
        // Existing becomes Updated, Updated stays as it is, and any other state is left unchanged.
        switch (PageState)
        {
            case IxneZoControlPageState.Updated:
                break;
            case IxneZoControlPageState.Existing:
                PageState = IxneZoControlPageState.Updated;
                break;
        }
    }

    private void OnPermissionsChanged(object? sender, EventArgs e)
    {
        switch (PageState)
        {
            case IxneZoControlPageState.Updated:
                break;
            case IxneZoControlPageState.Existing:
                PageState = IxneZoControlPageState.Updated;
                break;
        }
    }

    private void OnRoleNameChanged(object? sender, string name)
    {
        // A null name gives an empty title.
        PageTitle = name ?? string.Empty;
    }

    private void OnLocksCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Visibility is recomputed from the collection's current count before the change is
        // forwarded to the permissions tab.
        ToggleAccessTimesTabVisibility(this);
        UpdateFeatures(e);
    }

    private void UpdateFeatures(NotifyCollectionChangedEventArgs e)
    {
        // Only Add and Remove with item lists are forwarded. Replace, Move and Reset reach no case
        // and change nothing here. OfType drops any item that is not a SelectableLockViewModel.
        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add when e.NewItems != null:
            {
                var lockViewModels = e.NewItems.OfType<SelectableLockViewModel>();
                UserPermissionViewModel.LocksAdded(lockViewModels);
                break;
            }

            case NotifyCollectionChangedAction.Remove when e.OldItems != null:
            {
                var lockViewModels = e.OldItems.OfType<SelectableLockViewModel>();
                UserPermissionViewModel.LocksRemoved(lockViewModels);
                break;
            }
        }
    }
}
