/*
 * Compares a wanted list of user roles (the current argument) with an existing list (the local
 * argument) for two purposes. FindMatches renders the differences as a nested TextBlock preview in
 * Primary, and Resolve queues the matching delete, create and replace operations as deferred items
 * in Secondary. Both paths share the same three set helpers: a role is added when it is only in
 * current, removed when it is only in local, and updated when it is in both by UserRoleParameters
 * equality. The update branch in both paths is gated by _accessPolicy.IsOverlapping, so a pair is
 * previewed and replaced under the same test.
 */
using JaldaTra.Application.Common;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Roles;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.Roles;
using JaldaTra.Shared.Users;
using JaldaTra.Application;

/// <summary>
/// FindMatches writes only to the inherited Primary and Resolve only to the inherited Secondary.
/// Inside an updated role, underline marks values only in current and strikethrough marks values
/// only in local; added roles are listed in medium and deleted roles in strikethrough.
/// </summary>
public sealed class RoleChangeSet : ScheduleMatcher<UserRoleParametersList>
{
    /// <summary>
    /// Used only to delete roles in Resolve.
    /// </summary>
    private readonly IRolesProvider _rolesProvider;
    /// <summary>
    /// Formats access times for display and decides, through IsOverlapping, which role pairs count
    /// as updates.
    /// </summary>
    private readonly IAccessPolicy _accessPolicy;
    /// <summary>
    /// Creates new roles and replaces existing ones from the current role's values.
    /// </summary>
    private readonly IResourceStore _resourceStore;

    public RoleChangeSet(IRolesProvider rolesProvider, IAccessPolicy accessPolicy, IResourceStore resourceStore)
    {
        _rolesProvider = rolesProvider;
        _accessPolicy = accessPolicy;
        _resourceStore = resourceStore;
    }
    
    /// <summary>
    /// Intersect yields elements of currentRoles, once each, so First is the current role and
    /// Second is the first local role that equals it. The result is materialized so those First
    /// lookups run only once.
    /// </summary>
    private static IEnumerable<Pair<UserRoleParameters>> GetChangesToUpdate(UserRoleParametersList currentRoles, UserRoleParametersList localRoles) =>
        currentRoles.Roles.Intersect(localRoles.Roles)
            .Select(role => new Pair<UserRoleParameters>(role, localRoles.Roles.First(x => x.Equals(role))))
            .ToList();
    
    /// <summary>
    /// Roles in currentRoles but not in localRoles, deduplicated by Except; these are the roles to
    /// create.
    /// </summary>
    private static IEnumerable<UserRoleParameters> GetChangesToAdd(UserRoleParametersList currentRoles, UserRoleParametersList localRoles) =>
        currentRoles.Roles.Except(localRoles.Roles).ToList();
    
    /// <summary>
    /// Roles in localRoles but not in currentRoles. Unlike the other helpers this result is lazy,
    /// so each enumeration reruns Except; Resolve calls ToList before counting and iterating it.
    /// </summary>
    private static IEnumerable<UserRoleParameters> GetChangesToRemove(UserRoleParametersList currentRoles, UserRoleParametersList localRoles) =>
        localRoles.Roles.Except(currentRoles.Roles);
    
    private static void HandleRelatedLocksConflict(UserRoleParameters user, UserRoleParameters otherUser, ref TextBlock task)
    {
        var otherLocks = otherUser.AllLocks.ToList();
        var locks = user.AllLocks.ToList();
        // DataEntityComparer decides lock identity here, while the access-time and permission
        // diffs use default equality. Example: user {A,B} against other {B,C} gives added [A],
        // common [B], removed [C].
        var removedLocks = otherLocks.Except(user.AllLocks, new DataEntityComparer()).ToList();
        var commonLocks = otherLocks.Intersect(user.AllLocks, new DataEntityComparer()).ToList();
        var addedLocks = locks.Except(otherLocks, new DataEntityComparer()).ToList();

        // When both sides hold exactly the same locks, no Locks row is added for this role.
        if (addedLocks.Count == 0 && removedLocks.Count == 0)
        {
            return;
        }

        var locksTask = task.AddTextItem(SharedStrings.Locks ?? "", null, null, true, false, false);
        var count = user.AllLocks.Count;
        var otherCount = otherUser.AllLocks.Count;

        // Equal counts do not mean equal sets: in the example above both sides have 2, so a single
        // medium "2" is shown while the rows below still mark A as added and C as removed.
        if (otherCount == count)
        {
            locksTask.AddStyledRun(StyledTextFactory.CreateMedium(string.Format(SharedStrings.LocksWithCount, count)));
        }
        else
        {
            // The labeled text pairs the current count with the local count.
            locksTask.AddLabeledText(string.Format(SharedStrings.LocksWithCount, count), string.Format(SharedStrings.LocksWithCount, otherCount), null);
        }

        // Rows follow the order added, unchanged, removed; unchanged locks are plain text items
        // with no styled run.
        foreach (var relatedLock in addedLocks)
        {
            locksTask.AddTextItem(string.Empty, null, null, true, false, false)
                .AddStyledRun(StyledTextFactory.CreateUnderlined(relatedLock.Name));
        }

        foreach (var relatedLock in commonLocks)
        {
            locksTask.AddTextItem(relatedLock.Name, null, null, true, false, false);
        }
            
        foreach (var lock1 in removedLocks)
        {
            locksTask.AddTextItem(string.Empty, null, null, true, false, false)
                .AddStyledRun(StyledTextFactory.CreateStrikethrough(lock1.Name));
        }
    }

    /// <summary>
    /// Uses the same added/common/removed scheme as the lock diff, but compares access times by
    /// default equality and renders them through _accessPolicy.FormatAccessTime, which is why this
    /// method is not static.
    /// </summary>
    private void HandleAccessTimeConflict(UserRoleParameters user, UserRoleParameters otherUser, ref TextBlock task)
    {
        var otherTimes = otherUser.AccessTimes.ToList();
        var times = user.AccessTimes.ToList();
        var addedTimes = times.Except(otherTimes).ToList();
        var removedTimes = otherTimes.Except(times).ToList();
        var commonTimes = otherTimes.Intersect(times).ToList();

        // If no time was added or removed, the role gets no access-time section.
        if (addedTimes.Count == 0 && removedTimes.Count == 0)
        {
            return;
        }

        // The header carries the same-time-for-all-locks text underlined, and each row is prefixed
        // with the all-locks label, so every time is shown as applying to all locks.
        var timeTask = task.AddTextItem(SharedStrings.AccessTimes, null, null, true, false, false)
            .AddStyledRun(StyledTextFactory.CreateUnderlined(SharedStrings.SetSameTimeForAllLocks));
                
        foreach (var roleAccessTime in addedTimes)
        {
            timeTask.AddTextItem(SharedStrings.AllLocks, null, null, true, false, false)
                .AddStyledRun(StyledTextFactory.CreateUnderlined(_accessPolicy.FormatAccessTime(roleAccessTime)));
        }

        foreach (var roleAccessTime in commonTimes)
        {
            timeTask.AddTextItem(SharedStrings.AllLocks, null, null, true, false, false)
                .AddStyledRun(StyledTextFactory.CreateMedium(_accessPolicy.FormatAccessTime(roleAccessTime)));
        }
            
        foreach (var roleAccessTime in removedTimes)
        {
            timeTask.AddTextItem(SharedStrings.AllLocks, null, null, true, false, false)
                .AddStyledRun(StyledTextFactory.CreateStrikethrough(_accessPolicy.FormatAccessTime(roleAccessTime)));
        }
    }
    
    private static void HandlePermissionConflict(UserRoleParameters user, UserRoleParameters otherUser, ref TextBlock task)
    {
        var otherPermissions = otherUser.Permissions.ToList();
        var permissions = user.Permissions.ToList();

        // Remote-capable locks are gathered from lock groups and from direct locks on each side.
        // These lists feed only the counts and rows of the remote-unlock subsection below.
        var otherRemoteLocks = otherUser.LockGroups
            .SelectMany(x => x.Locks)
            .Where(x => x.GetRequiredAccessTypes() != null && x.GetRequiredAccessTypes().Contains(AccessType.Remote))
            .Cast<ILockAccessInfo>()
            .ToList();
        otherRemoteLocks.AddRange(otherUser.Locks.Where(x => x.GetRequiredAccessTypes().Contains(AccessType.Remote)));

        var remoteLocks = user.LockGroups
            .SelectMany(x => x.Locks)
            .Where(x => x.GetRequiredAccessTypes() != null && x.GetRequiredAccessTypes().Contains(AccessType.Remote))
            .Cast<ILockAccessInfo>()
            .ToList();
        remoteLocks.AddRange(user.Locks.Where(x => x.GetRequiredAccessTypes().Contains(AccessType.Remote)));

        // Permissions are diffed by default equality.
        var addedPermissions = permissions.Except(otherPermissions).ToList();
        var removedPermissions = otherPermissions.Except(permissions).ToList();
        var locksWithAddedTypes = new List<ILockAccessInfo>();
        var locksWithRemovedTypes = new List<ILockAccessInfo>();

        // A direct lock is compared only when otherUser has a direct lock with the same Id; new or
        // dropped locks are left to HandleRelatedLocksConflict. SequenceEqual is order-sensitive,
        // so the same types in a different order pass this check, then yield empty added and
        // removed lists and put the lock in neither list.
        foreach (var lockItem in user.Locks)
        {
            var otherLock = otherUser.Locks.FirstOrDefault(x => x.Id == lockItem.Id);

            if (otherLock == null)
            {
                continue;
            }

            if (otherLock.GetRequiredAccessTypes().SequenceEqual(lockItem.GetRequiredAccessTypes()))
            {
                continue;
            }

            var addedTypes = lockItem.GetRequiredAccessTypes().Except(otherLock.GetRequiredAccessTypes()).ToList();
            var removedTypes = otherLock.GetRequiredAccessTypes().Except(lockItem.GetRequiredAccessTypes()).ToList();

            if (addedTypes.Count > 0)
            {
                // A lock can land in both lists when it gains one type and loses another.
                locksWithAddedTypes.Add(lockItem);
            }

            if (removedTypes.Count > 0)
            {
                locksWithRemovedTypes.Add(lockItem);
            }
        }

        // Grouped locks are matched by group Id and then by lock Id within that group, so a lock
        // that moved to another group is not compared.
        foreach (var lockGroup in user.LockGroups)
        {
            foreach (var lockItem in lockGroup.Locks)
            {
                var otherLock = otherUser.LockGroups
                    .FirstOrDefault(x => x.Id.Equals(lockGroup.Id))?
                    .Locks.FirstOrDefault(x => x.Id.Equals(lockItem.Id));

                if (otherLock == null)
                {
                    continue;
                }

                // If otherLock's types are null, the comparison yields null, null == false is
                // false, and the lock counts as unchanged. If only lockItem's types are null, they
                // are compared with an empty list, so other [Remote] against null counts as
                // changed.
                var typesChanged = otherLock.GetRequiredAccessTypes()?.SequenceEqual(lockItem.GetRequiredAccessTypes() ?? new List<AccessType>()) == false;

                if (!typesChanged)
                {
                    continue;
                }

                // Continuing that case, addedTypes is null and fails the ?.Count test, while
                // removedTypes is [Remote], so the lock goes only into locksWithRemovedTypes.
                var addedTypes = lockItem.GetRequiredAccessTypes()?.Except(otherLock.GetRequiredAccessTypes() ?? new List<AccessType>()).ToList();
                var removedTypes = otherLock.GetRequiredAccessTypes()?.Except(lockItem.GetRequiredAccessTypes() ?? new List<AccessType>()).ToList();

                if (addedTypes?.Count > 0)
                {
                    locksWithAddedTypes.Add(lockItem);
                }

                if (removedTypes?.Count > 0)
                {
                    locksWithRemovedTypes.Add(lockItem);
                }
            }
        }

        // locksWithAddedTypes matters only for this check: a lock that merely gained types still
        // causes the Permissions header, but that list is not rendered below.
        if (addedPermissions.Count == 0 && removedPermissions.Count == 0 && locksWithAddedTypes.Count == 0 && locksWithRemovedTypes.Count == 0)
        {
            return;
        }

        var permissionTask = task.AddTextItem(SharedStrings.Permissions, null, null, true, false, false);

        // Added permissions are underlined and removed ones struck through; a missing description
        // becomes an empty run.
        foreach (var permission in addedPermissions)
        {
            permissionTask.AddTextItem(string.Empty, null, null, true, false, false)
                .AddStyledRun(StyledTextFactory.CreateUnderlined(permission.GetDescription() ?? string.Empty));
        }

        foreach (var permission in removedPermissions)
        {
            permissionTask.AddTextItem(string.Empty, null, null, true, false, false)
                .AddStyledRun(StyledTextFactory.CreateStrikethrough(permission.GetDescription() ?? string.Empty));
        }

        // The remote-unlock subsection appears when user has any remote lock or any lock lost a
        // type, even when both sides have the same remote count.
        if (remoteLocks.Count <= 0 && locksWithRemovedTypes.Count <= 0)
        {
            return;
        }

        var unlockRemotelyFeatureTask = permissionTask.AddTextItem(SharedStrings.UnlockRemotelyFeatureTitle, null, null, true, false, false);
        // Pairs the current remote count with the local one. The singular string is chosen only
        // for exactly 1, so 0 uses the plural.
        unlockRemotelyFeatureTask.AddLabeledText(
            $"{remoteLocks.Count} {(remoteLocks.Count == 1 ? SharedStrings.RemotelyUnlockFeatureLockCount : SharedStrings.RemotelyUnlockFeatureLockCountPlural)}",
            $"{otherRemoteLocks.Count} {(otherRemoteLocks.Count == 1 ? SharedStrings.RemotelyUnlockFeatureLockCount : SharedStrings.RemotelyUnlockFeatureLockCountPlural)}",
            null);

        // Every current remote lock is listed in medium, not only the changed ones. Locks that
        // lost types follow in strikethrough.
        foreach (var remoteLock in remoteLocks)
        {
            unlockRemotelyFeatureTask.AddTextItem(string.Empty, null, null, true, false, false)
                .AddStyledRun(StyledTextFactory.CreateMedium(remoteLock.GetAccessDescription() ?? ""));
        }

        foreach (var remoteLock in locksWithRemovedTypes)
        {
            unlockRemotelyFeatureTask.AddTextItem(string.Empty, null, null, true, false, false)
                .AddStyledRun(StyledTextFactory.CreateStrikethrough(remoteLock.GetAccessDescription() ?? ""));
        }
    }

    /// <summary>
    /// Renders each role to create as an Add item with all its content in medium, since there is
    /// nothing to compare against.
    /// </summary>
    private void HandleAdds(UserRoleParametersList currentUserRoles, UserRoleParametersList localUserRoles, ref TextBlock task)
    {
        foreach (var role in GetChangesToAdd(currentUserRoles, localUserRoles))
        {
            var roleTask = task.AddItem(role.Name, TaskType.Add, null, null, true, false, true, false, false);

            if (!string.IsNullOrEmpty(role.Name))
            {
                roleTask.AddTextItem(SharedStrings.Name, null, null, true, false, false)
                    .AddStyledRun(StyledTextFactory.CreateMedium(role.Name));
            }

            if (!string.IsNullOrEmpty(role.Description))
            {
                roleTask.AddTextItem(SharedStrings.Description, null, null, true, false, false)
                    .AddStyledRun(StyledTextFactory.CreateMedium(role.Description));
            }

            // AllLocks is used here, while HandleDeletes lists only role.Locks.
            var locks = role.AllLocks.ToList();

            if (locks.Count > 0)
            {
                var locksTask = roleTask.AddTextItem(SharedStrings.Locks ?? "", null, null, true, false, false);
                // The count label uses the singular lock string only for exactly 1.
                locksTask.AddStyledRun(StyledTextFactory.CreateMedium($"{locks.Count} {(locks.Count == 1 ? SharedStrings.RemotelyUnlockFeatureLockCount : SharedStrings.RemotelyUnlockFeatureLockCountPlural)}"));

                foreach (var lockItem in locks)
                {
                    locksTask.AddItem(lockItem.Name, TaskType.Add, null, null, true, false, false, false, false);
                }
            }

            var accessTimes = role.AccessTimes.ToList();

            if (accessTimes.Count > 0)
            {
                var timeTask = roleTask.AddTextItem(SharedStrings.AccessTimes, null, null, true, false, false);
                timeTask.AddStyledRun(StyledTextFactory.CreateMedium(SharedStrings.SetSameTimeForAllLocks));

                foreach (var roleAccessTime in accessTimes)
                {
                    timeTask.AddTextItem(SharedStrings.AllLocks, null, null, true, false, false)
                        .AddStyledRun(StyledTextFactory.CreateMedium(_accessPolicy.FormatAccessTime(roleAccessTime)));
                }
            }

            // Permissions of PermissionType.Unknown are dropped before counting. ToList made a new
            // list, so RemoveAll leaves role.Permissions untouched.
            var permissions = role.Permissions.ToList();
            permissions.RemoveAll(x => x.GetPermission() == PermissionType.Unknown);
            // Only direct locks are scanned for Remote here, unlike HandlePermissionConflict,
            // which also scans lock groups.
            var remoteLocks = role.Locks.Where(x => x.GetRequiredAccessTypes().Contains(AccessType.Remote)).ToList();
            // The header counts permissions and remote locks together: 2 known permissions and 1
            // remote lock give "3" with the plural label, and only a total of 1 uses the singular.
            var count = permissions.Count + remoteLocks.Count;

            // With neither permissions nor remote locks, no Permissions section is added and the
            // loop moves to the next role.
            if (count <= 0)
            {
                continue;
            }

            var permissionTask = roleTask.AddTextItem(SharedStrings.Permissions, null, null, true, false, false);
            permissionTask.AddStyledRun(StyledTextFactory.CreateMedium($"{count} {(count == 1 ? SharedStrings.Permission : SharedStrings.Permissions)}"));

            foreach (var permission in permissions)
            {
                permissionTask.AddItem(permission.GetDescription() ?? string.Empty, TaskType.Add, null, null, true, false, false, false, false);
            }

            // The remote-unlock subsection is nested under Permissions and only appears when at
            // least one direct lock requires Remote.
            if (remoteLocks.Count == 0)
            {
                continue;
            }

            var unlockRemotelyFeatureTask = permissionTask.AddTextItem(SharedStrings.UnlockRemotelyFeatureTitle, null, null, true, false, false);
            unlockRemotelyFeatureTask.AddStyledRun(StyledTextFactory.CreateMedium($"{remoteLocks.Count} {(remoteLocks.Count == 1 ? SharedStrings.RemotelyUnlockFeatureLockCount : SharedStrings.RemotelyUnlockFeatureLockCountPlural)}"));

            foreach (var remoteLock in remoteLocks)
            {
                unlockRemotelyFeatureTask.AddTextItem(string.Empty, null, null, true, false, false)
                    .AddStyledRun(StyledTextFactory.CreateMedium(remoteLock.GetAccessDescription() ?? ""));
            }
        }
    }
    
    /// <summary>
    /// Emits an Edit item for each role present on both sides. It writes the name and description
    /// differences itself and delegates locks, permissions and times to the three conflict helpers.
    /// </summary>
    private void HandleUpdates(UserRoleParametersList currentUserRoles, UserRoleParametersList localUserRoles, ref TextBlock task)
    {
        foreach (var rolePair in GetChangesToUpdate(currentUserRoles, localUserRoles))
        {
            var user = rolePair.First;
            var otherUser = rolePair.Second;

            // Pairs for which IsOverlapping is false produce no row; Resolve applies the same test
            // before queueing ReplaceResource.
            if (!_accessPolicy.IsOverlapping(user, otherUser))
            {
                continue;
            }

            TextBlock lockTask;

            // When the names match, the Edit item is titled by the name. Otherwise it is titled
            // with the Name label and shows the current name against the local one.
            if (user.Name.Equals(otherUser.Name))
            {
                lockTask = task.AddItem(user.Name, TaskType.Edit, null, null, true, false, true, false, false);
            }
            else
            {
                lockTask = task.AddItem(SharedStrings.Name, TaskType.Edit, null, null, true, false, true, false, false);
                lockTask.AddLabeledText(user.Name, otherUser.Name, null);
            }

            // The static string.Equals compares null descriptions without throwing.
            if (!string.Equals(user.Description, otherUser.Description))
            {
                lockTask.AddTextItem(SharedStrings.Description, null, null, true, false, false)
                    .AddLabeledText(user.Description, otherUser.Description, null);
            }

            // The three sections follow in this order under the Edit item, and each adds nothing
            // when its part is unchanged, so a pair with nothing else changed shows just the title
            // item.
            HandleRelatedLocksConflict(user, otherUser, ref lockTask);
            HandlePermissionConflict(user, otherUser, ref lockTask);
            HandleAccessTimeConflict(user, otherUser, ref lockTask);
        }
    }

    /// <summary>
    /// Mirrors HandleAdds for roles found only in local, with every styled run in strikethrough.
    /// </summary>
    private void HandleDeletes(UserRoleParametersList currentUserRoles, UserRoleParametersList localUserRoles, ref TextBlock task)
    {
        foreach (var role in GetChangesToRemove(currentUserRoles, localUserRoles))
        {
            var roleTask = task.AddItem(role.Name, TaskType.Delete, null, null, true, false, true, false, false);

            if (!string.IsNullOrEmpty(role.Name))
            {
                roleTask.AddTextItem(SharedStrings.Name, null, null, true, false, false)
                    .AddStyledRun(StyledTextFactory.CreateStrikethrough(role.Name));
            }

            if (!string.IsNullOrEmpty(role.Description))
            {
                roleTask.AddTextItem(SharedStrings.Description, null, null, true, false, false)
                    .AddStyledRun(StyledTextFactory.CreateStrikethrough(role.Description));
            }

            // Only direct locks are listed. Each row is two strikethrough runs: the all-locks
            // label, then the lock's access description.
            var locks = role.Locks.ToList();

            if (locks.Count != 0)
            {
                var locksTask = roleTask.AddTextItem(SharedStrings.Locks, null, null, true, false, false);
                locksTask.AddStyledRun(StyledTextFactory.CreateStrikethrough($"{locks.Count} {(locks.Count == 1 ? SharedStrings.RemotelyUnlockFeatureLockCount : SharedStrings.RemotelyUnlockFeatureLockCountPlural)}"));

                foreach (var lockItem in locks)
                {
                    locksTask.AddTextItem(string.Empty, null, null, true, false, false)
                        .AddStyledRun(StyledTextFactory.CreateStrikethrough(SharedStrings.AllLocks))
                        .AddStyledRun(StyledTextFactory.CreateStrikethrough(lockItem.GetAccessDescription()));
                }
            }

            // Each access-time row has the same two-run shape as the lock rows: the all-locks
            // label, then the formatted time.
            var accessTimes = role.AccessTimes.ToList();

            if (accessTimes.Count > 0)
            {
                var timeTask = roleTask.AddTextItem(SharedStrings.AccessTimes, null, null, true, false, false);

                foreach (var roleAccessTime in accessTimes)
                {
                    timeTask.AddTextItem(string.Empty, null, null, true, false, false)
                        .AddStyledRun(StyledTextFactory.CreateStrikethrough(SharedStrings.AllLocks))
                        .AddStyledRun(StyledTextFactory.CreateStrikethrough(_accessPolicy.FormatAccessTime(roleAccessTime)));
                }
            }

            // Permissions are filtered and counted the same way as in HandleAdds, so an added role
            // and a deleted role with equal content show the same totals.
            var permissions = role.Permissions.ToList();
            permissions.RemoveAll(x => x.GetPermission() == PermissionType.Unknown);
            var remoteLocks = role.Locks.Where(x => x.GetRequiredAccessTypes().Contains(AccessType.Remote)).ToList();
            var count = permissions.Count + remoteLocks.Count;

            if (count <= 0)
            {
                continue;
            }

            var permissionTask = roleTask.AddTextItem(SharedStrings.Permissions, null, null, true, false, false);
            permissionTask.AddStyledRun(StyledTextFactory.CreateStrikethrough($"{count} {(count == 1 ? SharedStrings.Permission : SharedStrings.Permissions)}"));

            foreach (var permission in permissions)
            {
                permissionTask.AddTextItem(string.Empty, null, null, true, false, false)
                    .AddStyledRun(StyledTextFactory.CreateStrikethrough(permission.GetDescription() ?? string.Empty));
            }

            if (remoteLocks.Count == 0)
            {
                continue;
            }

            var unlockRemotelyFeatureTask = permissionTask.AddTextItem(SharedStrings.UnlockRemotelyFeatureTitle, null, null, true, false, false);
            unlockRemotelyFeatureTask.AddStyledRun(StyledTextFactory.CreateStrikethrough($"{remoteLocks.Count} {(remoteLocks.Count == 1 ? SharedStrings.RemotelyUnlockFeatureLockCount : SharedStrings.RemotelyUnlockFeatureLockCountPlural)}"));

            foreach (var remoteLock in remoteLocks)
            {
                unlockRemotelyFeatureTask.AddTextItem(string.Empty, null, null, true, false, false)
                    .AddStyledRun(StyledTextFactory.CreateStrikethrough(remoteLock.GetAccessDescription() ?? ""));
            }
        }
    }

    /// <summary>
    /// Builds the preview from the wanted roles (currentUserRoles) and the existing roles
    /// (localUserRoles).
    /// </summary>
    public override List<TextBlock> FindMatches(
        UserRoleParametersList currentUserRoles, 
        UserRoleParametersList localUserRoles)
    {
        // A single root block holds all three change kinds.
        var rootTask = Primary.AddBlock(SharedStrings.UserRoles);

        // This call order fixes the display order under the root: additions, then edits, then
        // deletions.
        HandleAdds(currentUserRoles, localUserRoles, ref rootTask);
        HandleUpdates(currentUserRoles, localUserRoles, ref rootTask);
        HandleDeletes(currentUserRoles, localUserRoles, ref rootTask);

        // Returns what Primary holds as pending blocks, which includes the root built above.
        return Primary.TakePendingBlocks();
    }

    /// <summary>
    /// Queues the work that brings the local roles in line with the current ones. Nothing runs
    /// here, because each operation is wrapped in a lambda added to a Secondary section.
    /// </summary>
    public override IItemProvider Resolve(
        UserRoleParametersList currentUserRoles, 
        UserRoleParametersList? localUserRoles)
    {
        // With no local list, nothing is queued and Secondary is returned as it is.
        if (localUserRoles == null)
        {
            return Secondary;
        }

        // Materialized so the count and the loop share one evaluation of the lazy helper.
        var rolesToRemove = GetChangesToRemove(currentUserRoles, localUserRoles).ToList();
        // The plural title is used only for more than one role, and the section is added even when
        // empty.
        var deletingTask = Secondary.AddSection(rolesToRemove.Count > 1 ? SharedStrings.DeletingUserRoles : SharedStrings.DeletingUserRole, false, false);

        foreach (var userManagementRole in rolesToRemove)
        {
            // Each deferred delete uses the RoleId of the local role, since these roles exist only
            // in local.
            deletingTask.Add(() =>
            {
                return _rolesProvider.DeleteRole(userManagementRole.RoleId);
            }, 0);
        }

        var rolesToAdd = GetChangesToAdd(currentUserRoles, localUserRoles).ToList();
        var parentTask = Secondary.AddSection(rolesToAdd.Count > 1 ? SharedStrings.AddingUserRoles : SharedStrings.AddingUserRole, false, false);
        
        foreach (var lockItem in rolesToAdd)
        {
            // Creation is deferred to DoLocalRoleCreation, which builds the role from the current
            // values.
            parentTask.Add(() => DoLocalRoleCreation(lockItem), 0);
        }

        // The title is reset after the loop, once the number of queued updates is known.
        var updatingLocksTask = Secondary.AddSection(SharedStrings.UpdatingUserRoles, false, false);

        foreach (var role in currentUserRoles.Roles)
        {
            // This check runs for every current role before its local match is looked up, so a
            // Unique role aborts Resolve even when it is only being added. By then the delete and
            // add sections are already in Secondary.
            if (role.AccessTimeType == AccessTimeType.Unique)
            {
                throw new InvalidOperationException($"'{role.AccessTimeType}' type is not currently supported");
            }

            // Finds the same pairs as GetChangesToUpdate, with the equality called on the local
            // element's Equals.
            var localRole = localUserRoles.Roles.FirstOrDefault(x => x.Equals(role));

            if (localRole == null)
            {
                continue;
            }

            if (!_accessPolicy.IsOverlapping(role, localRole))
            {
                continue;
            }

            // The replacement carries the current role's values under the current role's RoleId,
            // with direct locks reduced to (Id, access types) tuples. The ToList calls sit inside
            // the lambda, so the lists are taken when the task runs.
            updatingLocksTask.Add(() => _resourceStore.ReplaceResource(
                role.RoleId,
                role.Name,
                role.Description,
                role.Permissions,
                role.LockGroups.ToList(),
                role.Locks.Select(x => (x.Id, x.GetRequiredAccessTypes())).ToList(),
                role.AccessTimeType,
                role.AccessTimes.ToList()), 0);
        }

        // Items is counted after the loop, so zero or one queued update keeps the singular title.
        updatingLocksTask.Title = updatingLocksTask.Items.Count() > 1 ? SharedStrings.UpdatingUserRoles : SharedStrings.UpdatingUserRole;

        return Secondary;
    }
    
    /// <summary>
    /// A new role is created with RoleType.Unknown. Its permissions, lock groups, direct locks
    /// with their access types, and access times all come from the wanted role.
    /// </summary>
    private Task DoLocalRoleCreation(UserRoleParameters role)
    {
        // Lock groups are copied with ToList, and direct locks are reduced to (Id, required access
        // types) tuples, the same shape that ReplaceResource receives in Resolve. The empty
        // collection literals and nulls fill the remaining parameters.
        return _resourceStore.CreateResource(role.Name, role.Description, role.AccessTimeType, RoleType.Unknown, [], [], role.Permissions.ToList(), role.LockGroups.ToList(), role.Locks.Select(x => (x.Id, x.GetRequiredAccessTypes())).ToList(), role.AccessTimes.ToList(), [], null, null);
    }
}
