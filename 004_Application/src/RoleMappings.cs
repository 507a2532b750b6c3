/*
 * Converts role, share and user-role DTOs from the domain layer into application models, and
 * converts access times in both directions. Each public extension method is an entry point that
 * hands every nested list, such as locks, lock groups, permissions, access times and validity
 * periods, to a private per-item converter. No state is shared; every method builds new objects
 * from its input. End times pass through RoleAccessTimeHelper in both directions: one path
 * converts toward the DTO form and the other converts back to the display form.
 */
using JaldaTra.Application.Roles;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Roles;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Domain.Users.Get;
using Shared = JaldaTra.Shared;

internal static class RoleMappings
{
    /// <summary>
    /// When roleNameOverride is null, the DTO's own Name is used.
    /// </summary>
    public static RoleWithDetails ToRoleWithDetails(this RoleDto role, string roleNameOverride = null)
    {
        // A Private role must carry a PrivatePremiseId, so Type Private with a null premise
        // throws. Every other combination, including a Private role with a premise id set, is
        // mapped normally.
        return role switch {
            { Type: Shared.Roles.RoleType.Private, PrivatePremiseId: null } => throw new InvalidOperationException(
                $"Role's '{nameof(role.Type)}' was '{role.Type}' and '{nameof(role.PrivatePremiseId)}' was '{role.PrivatePremiseId}'. This is unsupported scenario"),
            _ => new RoleWithDetails(
                role.Id,
                roleNameOverride ?? role.Name,
                role.Description,
                role.Type,
                role.AccessTimeType,
                role.Accesses.Locks.Select(ToRoleLockAccess).ToList(),
                role.Accesses.LockGroups.Select(ToRoleLockGroupAccess).ToList(),
                role.Permissions.Select(ToRolePermission).ToList(),
                role.Premises,
                role.LinkedRoles.Select(ToLinkedRole).ToList(),
                role.Assignable,
                role.Editable,
                Sum(role.Accesses.Locks, role.Accesses.LockGroups),
                Any(role.Accesses.Locks, role.Accesses.LockGroups),
                role.PrivatePremiseId)
        };
    }

    public static RoleShare ToRoleShare(this RoleShareDto role)
    {
        // A share without a validity period gets a DateRangeFilter whose three values are all
        // null. A share with a period but a null time zone gets an empty time zone instead.
        return new RoleShare(
            role.ShareId,
            role.Email,
            role.Nickname,
            role.SharedBy,
            role.Status,
            role.Accesses.ToShareableAccessRightDto(),
            role.Permissions.Select(ToRolePermission),
            role.ValidityPeriod?.ToValidityPeriod() ?? new DateRangeFilter(null, null, null));
    }

    public static DataRecord ToRole(this RoleDto role)
    {
        // A null description becomes an empty string, unlike ToRoleWithDetails, which passes the
        // description through unchanged.
        return new DataRecord(
            role.Id,
            role.Name,
            role.Description ?? string.Empty,
            role.Premises,
            role.UserRights, role.Users);
    }

    public static RoleWithValidityPeriod ToUserRole(this UsersRolesDto userRole)
    {
        // The time zone comes from the first validity period that has a non-null TimeZoneId, or is
        // empty if none has one. Direct locks become LockWithAccessTimes, while locks inside
        // groups become LockSummary without access times. For example, two direct locks plus a
        // group of three gives five items, and a lock that appears in two groups is listed twice.
        return new RoleWithValidityPeriod(
            userRole.Id,
            userRole.Name,
            userRole.Description ?? string.Empty,
            userRole.Premises,
            userRole.ValidityPeriods.Select(vp => vp.ToValidityPeriod()).ToList(),
            userRole.Type,
            userRole.ValidityPeriods.FirstOrDefault(vp => vp.TimeZoneId is not null)?.TimeZoneId ?? string.Empty,
            userRole.Accesses.Locks.Select(ToRoleLockAccess).Cast<IIdentifiedItem>()
            .Concat(userRole.Accesses.LockGroups.SelectMany(g => g.Locks).Select(ToRoleLockGroupLockAccess))
            .ToList());
    }

    public static AccessTimeDto ToAccessTime(AccessTime time)
    {
        // The public counterpart of the private ToAccessTime overload below. Select picks between
        // the two overloads by the element type of the sequence.
        return new AccessTimeDto {
            StartTime = time.StartTime,
            EndTime = RoleAccessTimeHelper.ConvertToDtoEndTime(time.EndTime),
            Mon = time.Mon,
            Tue = time.Tue,
            Wed = time.Wed,
            Thu = time.Thu,
            Fri = time.Fri,
            Sat = time.Sat,
            Sun = time.Sun
        };
    }

    private static RoleAssignment ToLinkedRole(this LinkedRoleDto role)
    {
        // Every linked role is tagged Basic, whatever its type is in the source.
        return new RoleAssignment(role.Id, role.Name, Shared.Roles.RoleType.Basic);
    }

    private static ValidityPeriod ToValidityPeriod(this UserRoleValidityPeriodDto validityPeriod)
    {
        return new ValidityPeriod(
            validityPeriod.Id,
            validityPeriod.ValidFrom,
            validityPeriod.ValidTo,
            validityPeriod.TimeZoneId ?? string.Empty);
    }

    private static DateRangeFilter ToValidityPeriod(this RoleShareValidityPeriodDto validityPeriod)
    {
        return new DateRangeFilter(
            validityPeriod.ValidFrom,
            validityPeriod.ValidTo,
            validityPeriod.TimeZoneId ?? string.Empty);
    }

    private static PremiseContainer ToShareableAccessRightDto(this ShareableAccessRightDto accesses)
    {
        return new PremiseContainer(
            accesses.Locks.Select(ToRoleLockAccess).ToList());
    }

    private static RolePermission ToRolePermission(this RolePermissionDto permission)
    {
        // Only two permission types get a hint text; all others get an empty string.
        var hintText = permission.Name switch {
            Shared.Users.PermissionType.UserCanChangeMobileDevice => Shared.SharedStrings.Permissions_ChangeDeviceMobile,
            Shared.Users.PermissionType.CanShareAccess => Shared.SharedStrings.Permissions_LockProgrammingMobile,
            _ => string.Empty
        };

        return new RolePermission(
            permission.Name,
            permission.Value,
            hintText);
    }

    private static int Sum(List<RoleLockDto> locks, List<RoleLockGroupDto> lockGroups)
    {
        // Counts the locks whose role grants Key access, both direct locks and those inside
        // groups. For example, two direct Key locks plus one Key lock in a group gives 3. A lock
        // listed in several groups is counted once per group.
        return locks.Count(l => l.AccessTypesInRole.Contains(Shared.Locks.AccessType.Key)) +
               lockGroups.SelectMany(lg => lg.Locks).Count(l => l.AccessTypesInRole.Contains(Shared.Locks.AccessType.Key));
    }

    private static bool Any(List<RoleLockDto> locks, List<RoleLockGroupDto> lockGroups)
    {
        // True when some lock is granted Key in the role but the lock itself lacks Key. The
        // non-short-circuit | evaluates both the direct and the grouped side every time.
        return locks.Any(l => l.AccessTypesInRole.Contains(Shared.Locks.AccessType.Key) && !l.AccessTypesInLock.Contains(Shared.Locks.AccessType.Key)) |
               lockGroups.SelectMany(lg => lg.Locks).Any(l => l.AccessTypesInRole.Contains(Shared.Locks.AccessType.Key) && !l.AccessTypesInLock.Contains(Shared.Locks.AccessType.Key));
    }

    private static LockGroupWithAccessTimes ToRoleLockGroupAccess(RoleLockGroupDto roleLockGroup)
    {
        var lockGroup = roleLockGroup;
        // Each lock in the group receives the group's access times rather than any times of its
        // own.
        return new LockGroupWithAccessTimes(
            lockGroup.LockGroupId,
            lockGroup.Name,
            lockGroup.AccessTimes.Select(ToAccessTime).ToList(),
            lockGroup.Locks.Select(l => l.ToRoleLockGroupAccess(lockGroup.AccessTimes)).ToList());
    }

    private static LockWithAccessTimes ToRoleLockAccess(this RoleLockDto @lock)
    {
        return new LockWithAccessTimes(
            @lock.LockId,
            @lock.Name,
            @lock.PlacementCode,
            @lock.PremiseId,
            @lock.SerialNumber,
            @lock.AccessTimes.Select(ToAccessTime).ToList(),
            @lock.AccessTypesInLock,
            @lock.AccessTypesInRole);
    }

    private static AccessTime ToAccessTime(AccessTimeDto time)
    {
        // The end time is converted to its display form here; ToAccessTime(AccessTime) applies the
        // reverse step.
        return new AccessTime(
            time.StartTime,
            RoleAccessTimeHelper.ConvertFromDtoToUserFriendlyTime(time.EndTime),
            time.Mon,
            time.Tue,
            time.Wed,
            time.Thu,
            time.Fri,
            time.Sat,
            time.Sun);
    }

    private static LockSummary ToRoleLockGroupLockAccess(this RoleLockGroupLockDto @lock)
    {
        // Carries only identifying fields, with no access times or access types.
        return new LockSummary(
            @lock.LockId,
            @lock.Name,
            @lock.PlacementCode,
            @lock.PremiseId,
            @lock.SerialNumber);
    }

    private static LockWithAccessTimes ToRoleLockGroupAccess(this RoleLockGroupLockDto @lock, List<AccessTimeDto> accessTimes)
    {
        // The access type collections are copied with ToList, so the result does not share those
        // lists with the DTO.
        return new LockWithAccessTimes(
            @lock.LockId,
            @lock.Name,
            @lock.PlacementCode,
            @lock.PremiseId,
            @lock.SerialNumber,
            accessTimes.Select(ToAccessTime).ToList(),
            @lock.AccessTypesInLock.ToList(),
            @lock.AccessTypesInRole.ToList());
    }
}
