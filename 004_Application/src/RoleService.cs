/*
 * Turns role operations requested through IResourceStore into request DTOs for an IRolesProvider,
 * which does every actual read and write. Domain locks, lock groups, access times and permissions
 * are mapped into create or replace DTOs. Along the way, MapCreateAccesses folds any standalone
 * lock that also belongs to a lock group into that group's entry. The explicit IResourceStore
 * members at the end only forward to the public methods. Operations with several steps await
 * provider calls one after another, and deletion first ends validity periods when the caller holds
 * the required role.
 */
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Roles;
using JaldaTra.Domain.Roles.Create;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Domain.Roles.Update;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.Roles;

/// <summary>
/// Holds no state beyond the two injected dependencies; the permission checker is consulted only in
/// DeleteRoleAsync.
/// </summary>
public class RoleService(IRolesProvider rolesProvider, IPermissionChecker permissionChecker) : IResourceStore
{
    /// <summary>
    /// Builds a new list on each call, so every DTO that receives the result gets its own instance.
    /// </summary>
    private static List<AccessTimeDto> MapAccessTimes(List<AccessTime> accessTimes)
    {
        return accessTimes.Select(RoleMappings.ToAccessTime).ToList();
    }

    /// <summary>
    /// When usesCustomTimes is true, every lock and lock group entry gets empty access times,
    /// otherwise each gets its own mapped copy of the shared accessTimes. This method mutates its
    /// inputs: it removes entries from the caller's locks list and rewrites the required access
    /// types of locks inside lockGroups.
    /// </summary>
    private static CreateRoleAccessesDto MapCreateAccesses(List<AccessTime> accessTimes, List<(Guid, List<AccessType>)> locks, List<LockGroupWithAccessTimes> lockGroups, bool usesCustomTimes)
    {
        // Lazy query over the groups, evaluated again by each Contains call below.
        var lockIds = lockGroups.SelectMany(lg => lg.Locks.Select(l => l.Id));
        // Materialized with ToList so that removing items from locks inside the loop does not
        // disturb the enumeration.
        var bypassLocks = locks
            .Where(l => lockIds.Contains(l.Item1))
            .ToList();

        foreach (var bypassedLock in bypassLocks)
        {
            // Cannot fail to find a match, because the id was taken from these same groups. If the
            // id appears in several groups, only the first matching lock is changed.
            var lockItem = lockGroups.SelectMany(lg => lg.Locks).First(l => l.Id.Equals(bypassedLock.Item1));
            // Clears the group lock's own types before copying, so the standalone entry's access
            // types replace them rather than being added to them.
            lockItem.GetRequiredAccessTypes().Clear();
            bypassedLock.Item2.ForEach(accessType => lockItem.GetRequiredAccessTypes().Add(accessType));
            // The entry now lives inside its group, so it is dropped from the standalone list and
            // no separate lock DTO is created for it.
            locks.Remove(bypassedLock);
        }

        // Example: locks [(A,[x]), (B,[y])] and group G holding locks A and C give Locks with only
        // B:[y], and LockGroups with G where A has [x] and C keeps its own types.
        return new CreateRoleAccessesDto
        {
            Locks = locks.Select(l => new CreateRoleLockDto
            {
                LockId = l.Item1,
                AccessTimes = usesCustomTimes ? [] : MapAccessTimes(accessTimes),
                AccessTypes = l.Item2 ?? new List<AccessType>()
            }).ToList(),
            LockGroups = lockGroups.Select(lg => new CreateRoleLockGroupDto
            {
                LockGroupId = lg.Id,
                AccessTimes = usesCustomTimes ? [] : MapAccessTimes(accessTimes),
                LockAccessTypes = lg.Locks.Select(l => new CreateRoleLockGroupLockAccessTypeDto()
                {
                    LockId = l.Id,
                    AccessTypes = l.GetRequiredAccessTypes().ToList(),
                }).ToList()
            }).ToList()
        };
    }

    /// <summary>
    /// Each lock and group carries its own access times here, taken from the domain objects, so the
    /// top-level AccessTimes is always empty.
    /// </summary>
    public Task ReplaceAccesses(Guid roleId, List<LockWithAccessTimes> locks, List<LockGroupWithAccessTimes> lockGroups, AccessTimeType accessTimeType)
    {
        var request = new ReplaceAccessesDto
        {
            AccessTimeType = accessTimeType,
            AccessTimes = new List<AccessTimeDto>(),
            Accesses = new CreateRoleAccessesDto
            {
                Locks = locks.Select(l => new CreateRoleLockDto
                {
                    AccessTimes = l.AccessTimes.Select(RoleMappings.ToAccessTime),
                    AccessTypes = l.GetRequiredAccessTypes(),
                    LockId = l.Id
                }).ToList(),
                LockGroups = lockGroups.Select(lg => new CreateRoleLockGroupDto
                {
                    LockGroupId = lg.Id,
                    AccessTimes = lg.AccessTimes.Select(RoleMappings.ToAccessTime).ToList(),
                    LockAccessTypes = lg.Locks.Select(l => new CreateRoleLockGroupLockAccessTypeDto
                    {
                        LockId = l.Id,
                        AccessTypes = l.GetRequiredAccessTypes()
                    }).ToList()
                }).ToList()
            }
        };

        return rolesProvider.ReplaceRoleAccesses(roleId, request);
    }

    public async Task DeleteRoleAsync(Guid roleId)
    {
        // Validity periods are ended only for callers with the "ManageUsers" role. Ending them
        // before the delete matters, because the users are looked up by the role id.
        if (permissionChecker.HasRole("ManageUsers"))
            await EndValidityPeriods(roleId);
        await rolesProvider.DeleteRole(roleId);
    }

    /// <summary>
    /// Unlike CreateRoleAsync, the top-level AccessTimes is filled whatever the accessTimeType.
    /// MapCreateAccesses still clears the per-entry times when the type is Unique.
    /// </summary>
    public Task ReplaceAccessesWithTimes(Guid roleId, List<LockGroupWithAccessTimes> lockGroups, List<(Guid, List<AccessType>)> locks, AccessTimeType accessTimeType, List<AccessTime> accessTimes)
    {
        var request = new ReplaceAccessesDto
        {
            AccessTimeType = accessTimeType,
            AccessTimes = MapAccessTimes(accessTimes),
            Accesses = MapCreateAccesses(accessTimes, locks, lockGroups, accessTimeType == AccessTimeType.Unique)
        };

        return rolesProvider.ReplaceRoleAccesses(roleId, request);
    }

    /// <summary>
    /// The three calls are awaited in turn, so an exception stops the later ones while the earlier
    /// ones have already completed.
    /// </summary>
    public async Task UpdateRoleAsync(Guid roleId, string roleName, string roleDescription, bool? mfaRequired, List<Guid> premises, List<string> userRights)
    {
        await rolesProvider.UpdateRole(roleId, roleName, roleDescription, mfaRequired);
        await rolesProvider.UpdateRolePremises(roleId, premises);
        await rolesProvider.UpdateRoleUserRights(roleId, userRights);
    }

    public Task<PersistedEntity> CreateRoleAsync(string roleName, string roleDescription, AccessTimeType accessTimeType, RoleType roleType, List<Guid> premises, List<string> userRights,
        List<RolePermission> permissions, List<LockGroupWithAccessTimes> lockGroups, List<(Guid, List<AccessType>)> locks, List<AccessTime> accessTimes, List<Guid> linkedRoles, Guid? privatePremiseId, bool? mfaRequired)
    {
        // Unique means the shared times go only into the role-level AccessTimes, and each lock and
        // group entry gets none.
        var usesCustomTimes = accessTimeType == AccessTimeType.Unique;

        // MapCreateAccesses runs while this initializer is evaluated and may remove entries from
        // the caller's locks list.
        var request = new CreateRoleDto
        {
            Name = roleName,
            Description = roleDescription,
            Type = roleType,
            Premises = premises,
            UserRights = userRights,
            Permissions = permissions.Select(p => new RolePermissionDto(p.GetPermission(), p.GetValue())).ToList(),
            AccessTimeType = accessTimeType,
            Accesses = MapCreateAccesses(accessTimes, locks, lockGroups, usesCustomTimes),
            AccessTimes = (usesCustomTimes ? MapAccessTimes(accessTimes) : new List<AccessTimeDto>()),
            PrivatePremiseId = privatePremiseId,
            LinkedRoles = linkedRoles,
            MfaRequired = mfaRequired
        };

        return rolesProvider.CreateRole(request);
    }

    public async Task EditValidityPeriodAsync(Guid attachmentId, DateTime? start, DateTime? end, string notes)
    {
        await rolesProvider.EditValidityPeriod(attachmentId, start, end, notes);
    }

    public Task ReplaceRolePermissions(Guid roleId, IEnumerable<RolePermission> permissions)
    {
        return rolesProvider.ReplaceRolePermissions(roleId, permissions.Select(p => new RolePermissionDto(p.GetPermission(), p.GetValue())).ToList());
    }

    /// <summary>
    /// Passes null for mfaRequired and leaves premises and user rights untouched. The steps run in
    /// sequence: details, then permissions, then accesses.
    /// </summary>
    public async Task UpdateRoleFullAsync(Guid roleId, string roleName, string roleDescription, IEnumerable<RolePermission> permissions, List<LockGroupWithAccessTimes> lockGroups, List<(Guid, List<AccessType>)> locks, AccessTimeType accessTimeType, List<AccessTime> accessTimes)
    {
        await rolesProvider.UpdateRole(roleId, roleName, roleDescription, null);
        await ReplaceRolePermissions(roleId, permissions);
        await ReplaceAccessesWithTimes(roleId, lockGroups, locks, accessTimeType, accessTimes);
    }

    private async Task EndValidityPeriods(Guid roleId)
    {
        // Queries with ValidityPeriodStatus.Any, so periods of every status returned for the role
        // are ended.
        var users = await rolesProvider.GetUsersByRoleId(roleId, new RoleValidityPeriodQueryParameters(ValidityPeriodStatus.Any, null));
        // Ends periods one at a time, awaiting each provider call before starting the next.
        foreach (var validityPeriod in users.Data.SelectMany(u => u.ValidityPeriods))
        {
            await rolesProvider.EndValidityPeriod(validityPeriod.Id);
        }
    }

    /// <summary>
    /// The explicit interface members below add no logic and only forward to the matching public
    /// methods.
    /// </summary>
    Task IResourceStore.ReplaceResourceAccess(Guid roleId, List<LockWithAccessTimes> locks, List<LockGroupWithAccessTimes> lockGroups, AccessTimeType accessTimeType)
        => ReplaceAccesses(roleId, locks, lockGroups, accessTimeType);

    Task IResourceStore.DeleteResource(Guid roleId)
        => DeleteRoleAsync(roleId);

    Task IResourceStore.UpdateResourceAccess(Guid roleId, List<LockGroupWithAccessTimes> lockGroups, List<(Guid, List<AccessType>)> locks, AccessTimeType accessTimeType, List<AccessTime> accessTimes)
        => ReplaceAccessesWithTimes(roleId, lockGroups, locks, accessTimeType, accessTimes);

    Task IResourceStore.UpdateResourceDetails(Guid roleId, string roleName, string roleDescription, bool? mfaRequired, List<Guid> premises, List<string> userRights)
        => UpdateRoleAsync(roleId, roleName, roleDescription, mfaRequired, premises, userRights);

    Task<PersistedEntity> IResourceStore.CreateResource(string roleName, string roleDescription, AccessTimeType accessTimeType, RoleType roleType, List<Guid> premises, List<string> userRights,
        List<RolePermission> permissions, List<LockGroupWithAccessTimes> lockGroups, List<(Guid, List<AccessType>)> locks, List<AccessTime> accessTimes, List<Guid> linkedRoles, Guid? privatePremiseId, bool? mfaRequired)
        => CreateRoleAsync(roleName, roleDescription, accessTimeType, roleType, premises, userRights, permissions, lockGroups, locks, accessTimes, linkedRoles, privatePremiseId, mfaRequired);

    Task IResourceStore.UpdateResourceWindow(Guid attachmentId, DateTime? start, DateTime? end, string notes)
        => EditValidityPeriodAsync(attachmentId, start, end, notes);

    Task IResourceStore.SetResourceItems(Guid roleId, IEnumerable<RolePermission> permissions)
        => ReplaceRolePermissions(roleId, permissions);

    Task IResourceStore.ReplaceResource(Guid roleId, string roleName, string roleDescription, IEnumerable<RolePermission> permissions, List<LockGroupWithAccessTimes> lockGroups, List<(Guid, List<AccessType>)> locks, AccessTimeType accessTimeType, List<AccessTime> accessTimes)
        => UpdateRoleFullAsync(roleId, roleName, roleDescription, permissions, lockGroups, locks, accessTimeType, accessTimes);
}
