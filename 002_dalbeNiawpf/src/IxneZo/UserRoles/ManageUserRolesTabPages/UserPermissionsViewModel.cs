/*
 * Keeps a permissions tab in step with the set of locks chosen for a role. InitializeRoleFeatures
 * projects the role into "unlock remotely" items and keeps them as the originals. LocksAdded and
 * LocksRemoved then add or drop items by lock Id. Property-change handlers on the permission and
 * feature view models recompute the tab header and warning icon, then raise PermissionsChanged.
 * Dispose unsubscribes those handlers and disposes the feature groups.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.IxneZo.Common.Controls.LockListSelector;
using dalbeNia.wpf.Controls.Wizard.ListControl;
using JaldaTra.Application.Locks;
using JaldaTra.Application.Roles;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;

namespace dalbeNia.wpf.IxneZo.UserRoles.ManageUserRolesTabPages;

public partial class UserPermissionsViewModel : ListControlPageTabPageViewModelBase, IDisposable
{
    /// <summary>
    /// Projects a whole role or a single lock into role entries, which are turned into
    /// UserFeatureItem objects.
    /// </summary>
    private readonly IRoleLockProjector _rolesHelper;
    private bool _disposed;

    [ObservableProperty]
    private List<UserPermissionViewModel> _userPermissions = new();

    [ObservableProperty]
    private ObservableCollection<UserFeatureViewModel> _userFeatures = new();

    [ObservableProperty]
    private bool _isFeatureListVisible;

    public UserPermissionsViewModel(IRoleLockProjector rolesHelper)
    {
        AutomationId = "UserPermissions";
        _rolesHelper = rolesHelper;
    }

    public event EventHandler? PermissionsChanged;

    /// <summary>
    /// Items projected from the role in InitializeRoleFeatures. They are looked up by Id when a
    /// lock is re-added, so the role's stored item is restored instead of a fresh projection.
    /// </summary>
    private IReadOnlyCollection<UserFeatureItem> _originalFeatureItems = [];

    /// <summary>
    /// Each added lock gets its role's original item if one matches its Id. Otherwise it is
    /// projected through _rolesHelper, but only if it supports remote access.
    /// </summary>
    public void LocksAdded(IEnumerable<SelectableLockViewModel> addedLocks)
    {
        foreach (var lockViewModel in addedLocks)
        {
            if (_originalFeatureItems.FirstOrDefault(f => f.Id.Equals(lockViewModel.Lock.Id)) is { } originalItem)
            {
                AddNewFeatureItem(originalItem);
                continue;
            }

            // Locks without AccessType.Remote add nothing to the remote-unlock feature.
            if (!lockViewModel.Lock.AccessTypes.Contains(AccessType.Remote))
            {
                continue;
            }

            var items = GetUserFeatureItems(lockViewModel.Lock);
            foreach (var i in items)
            {
                AddNewFeatureItem(i);
            }
        }

        // Warnings are recomputed before the header, and UpdateHeader reads the item warning flags
        // again to set ShowWarningIcon.
        UpdateFeaturesWarning();
        UpdateHeader();
    }

    public void LocksRemoved(IEnumerable<SelectableLockViewModel> removedLocks)
    {
        foreach (var lockViewModel in removedLocks)
        {
            // The loops run over snapshots because RemoveFeatureItem changes Items and
            // RemoveUserFeatureViewModel changes UserFeatures.
            foreach (var viewModel in UserFeatures.ToList())
            {
                var items = viewModel.Items.ToList().Where(f => f.Id.Equals(lockViewModel.Lock.Id)).ToList();

                foreach (var item in items)
                {
                    viewModel.RemoveFeatureItem(item);
                }

                // An empty feature group is unsubscribed and dropped.
                if (viewModel.Items.Count == 0)
                {
                    RemoveUserFeatureViewModel(viewModel);
                }
            }
        }

        UpdateFeaturesWarning();
        UpdateHeader();
    }

    /// <summary>
    /// Builds the single "unlock remotely" group from the role's projection. The group is added to
    /// UserFeatures directly and only subscribed afterwards by RegisterEvents.
    /// </summary>
    public void InitializeRoleFeatures(RoleWithDetails source)
    {
        RoleCollection roleFeatures = _rolesHelper.ProjectRole(source);

        var featureItem = new UserFeatureViewModel
        {
            FeatureName = SharedStrings.UnlockRemotelyFeatureTitle
        };

        // Each entry maps its IsSystemRole to IsSelected and its IsEnabled to IsWarningActive,
        // keeping the entry's Id and Name.
        _originalFeatureItems = roleFeatures.Roles.Select(roleRemoteOpenLock => new UserFeatureItem(roleRemoteOpenLock.Id)
            {
                IsSelected = roleRemoteOpenLock.IsSystemRole,
                IsWarningActive = roleRemoteOpenLock.IsEnabled,
                Name = roleRemoteOpenLock.Name
            }).ToList();

        var warningCount = _originalFeatureItems.Count(item => item.IsWarningActive);

        featureItem.IsWarningActive = warningCount > 0;
        // The tooltip picks the singular text for exactly one warning. For three warnings it is
        // the plural format filled with 3.
        if (warningCount > 0)
        {
            featureItem.FeatureWarningTooltip = warningCount == 1
                ? SharedStrings.UserRolesRemotelyUnlockFeatureWarningTooltip
                : string.Format(SharedStrings.UserRolesRemotelyUnlockFeatureWarningTooltipPlural, warningCount);
            ShowWarningIcon = true;
        }

        foreach (var item in _originalFeatureItems)
        {
            featureItem.AddFeatureItem(item);
        }

        UserFeatures.Add(featureItem);
        RegisterEvents();
        UpdateHeader();
    }

    public void Dispose()
    {
        UnregisterEvents();
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The _disposed flag makes repeated calls do nothing. Only an explicit dispose unsubscribes
    /// the handlers and disposes the feature groups.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (_disposed)
        {
            return;
        }

        if (disposing)
        {
            foreach (var userPermissionViewModel in UserPermissions)
            {
                userPermissionViewModel.PropertyChanged -= OnPermissionChanged;
            }

            foreach (var userFeatureViewModel in UserFeatures)
            {
                userFeatureViewModel.PropertyChanged -= FeatureOnPropertyChanged;
                userFeatureViewModel.Dispose();
            }
        }

        _disposed = true;
    }

    /// <summary>
    /// Clears or sets each group's warning flag from its items. When the count falls to zero, the
    /// flag is cleared but the previous tooltip text is left in place.
    /// </summary>
    private void UpdateFeaturesWarning()
    {
        foreach (var feature in UserFeatures)
        {
            var warningCount = feature.Items.Count(item => item.IsWarningActive);
            feature.IsWarningActive = warningCount > 0;
            if (warningCount > 0)
            {
                feature.FeatureWarningTooltip = warningCount == 1
                    ? SharedStrings.UserRolesRemotelyUnlockFeatureWarningTooltip
                    : string.Format(SharedStrings.UserRolesRemotelyUnlockFeatureWarningTooltipPlural, warningCount);
            }
        }
    }

    private void AddNewUserFeatureViewModel(UserFeatureViewModel userFeatureViewModel)
    {
        userFeatureViewModel.PropertyChanged += FeatureOnPropertyChanged;
        UserFeatures.Add(userFeatureViewModel);
    }

    private void RemoveUserFeatureViewModel(UserFeatureViewModel userFeatureViewModel)
    {
        userFeatureViewModel.PropertyChanged -= FeatureOnPropertyChanged;
        UserFeatures.Remove(userFeatureViewModel);
        UpdateHeader();
    }

    private void RegisterEvents()
    {
        foreach (var userPermissionViewModel in UserPermissions)
        {
            userPermissionViewModel.PropertyChanged += OnPermissionChanged;
        }

        foreach (var userFeatureViewModel in UserFeatures)
        {
            userFeatureViewModel.PropertyChanged += FeatureOnPropertyChanged;
        }
    }

    private void UnregisterEvents()
    {
        foreach (var userPermissionViewModel in UserPermissions)
        {
            userPermissionViewModel.PropertyChanged -= OnPermissionChanged;
        }

        foreach (var userFeatureViewModel in UserFeatures)
        {
            userFeatureViewModel.PropertyChanged -= FeatureOnPropertyChanged;
        }
    }

    private void UpdateHeader()
    {
        // Counts the visible permissions that are set plus the selected feature items. For
        // example, 2 such permissions and 1 selected item give "(3)", and a total of 0 shows
        // "(-)".
        var count = UserPermissions.Count(o => o is { IsVisible: true, IsSet: true }) + UserFeatures.Sum(userFeatureViewModel => userFeatureViewModel.Items.Count(item => item.IsSelected));
        Header = count == 0 ? $"{SharedStrings.Permissions} (-)" : $"{SharedStrings.Permissions} ({count})";
        if (!UserFeatures.Any(userFeatureViewModel => userFeatureViewModel.Items.Any(item => item.IsWarningActive)))
        {
            ShowWarningIcon = false;
        }
        else
        {
            ShowWarningIcon = true;
        }

        IsFeatureListVisible = UserFeatures.Any(feature => feature.IsVisible);
    }

    private void AddNewFeatureItem(UserFeatureItem item)
    {
        // The loop runs at most once: adding the subscribed default group makes Count 1. New items
        // always go into the first group.
        while (UserFeatures.Count == 0)
        {
            AddNewUserFeatureViewModel(new UserFeatureViewModel
            {
                FeatureName = SharedStrings.UnlockRemotelyFeatureTitle
            });
        }

        UserFeatures.First().AddFeatureItem(item);
    }

    /// <summary>
    /// Projects one lock through _rolesHelper and maps the entries the same way
    /// InitializeRoleFeatures does.
    /// </summary>
    private List<UserFeatureItem> GetUserFeatureItems(LockWithDetails @lock)
    {
        var featuresViewModels = _rolesHelper.ProjectLock(@lock).Roles;
        return featuresViewModels.Select(roleRemoteOpenLock => new UserFeatureItem(roleRemoteOpenLock.Id)
        {
            IsSelected = roleRemoteOpenLock.IsSystemRole,
            IsWarningActive = roleRemoteOpenLock.IsEnabled,
            Name = roleRemoteOpenLock.Name
        }).ToList();
    }

    /// <summary>
    /// Any property change on a feature group refreshes the header and notifies listeners, not only
    /// selection changes.
    /// </summary>
    private void FeatureOnPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        UpdateHeader();
        PermissionsChanged?.Invoke(this, EventArgs.Empty);
    }

    private void OnPermissionChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Passes when PropertyName is null, meaning all properties changed, or when it is IsSet.
        // Other property changes are ignored.
        if (e.PropertyName?.Equals(nameof(UserPermissionViewModel.IsSet)) != false)
        {
            UpdateHeader();
            PermissionsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
