/*
 * Builds mobile remote-access role entries for a whole role or for a single lock, and supplies a
 * fixed pair of mobile permissions. ProjectRole and ProjectLock both turn locks that involve
 * AccessType.Remote into Role rows. Each row is labelled "PlacementCode, Name" when a placement
 * code is present, and by Name alone otherwise.
 */
using System;
using JaldaTra.Application.Locks;
using JaldaTra.Application.Roles;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.Users;
using System.Collections.Generic;
using System.Linq;

public sealed class AccessReportBuilder : IRoleLockProjector
{
    /// <summary>
    /// Takes no input and returns the same two Allow permissions on every call.
    /// </summary>
    public IEnumerable<RolePermission> ProjectRoleLocks()
    {
        return
        [
            new RolePermission(PermissionType.UserCanChangeMobileDevice, PermissionValue.Allow,   SharedStrings.Permissions_ChangeDeviceMobile),
            new RolePermission(PermissionType.CanProgramRoleLocksMobile, PermissionValue.Allow, SharedStrings.Permissions_LockProgrammingMobile),
        ];
    }

    public RoleCollection ProjectRole(RoleWithDetails role)
    {
        var roles = new List<Role>();
        var mobilePermissions = new RoleCollection(roles);

        // A lock is kept when Remote is allowed or required. It is selected when Remote is
        // required, and it gets a warning only when Remote is required but not allowed. For
        // example, required {Remote} with allowed {} gives selected and warning, while allowed
        // {Remote} alone gives neither.
        roles.AddRange(
            role.AllLocksWithAccessTimes.Where(x => x.GetAllowedAccessTypes().Contains(AccessType.Remote) 
             || x.GetRequiredAccessTypes().Contains(AccessType.Remote))
            .Select(x => new
            {
                roleDetailsLock = x,
                isSelected = x.GetRequiredAccessTypes().Contains(AccessType.Remote),
            })

            .Select(x => new
            {
                x,
                warning = x.roleDetailsLock.GetAllowedAccessTypes().Contains(AccessType.Remote) ? false : x.isSelected,
            })

            .Select(x => new
            {
                x,
                name = !string.IsNullOrEmpty(x.x.roleDetailsLock.PlacementCode)
                        ? $"{x.x.roleDetailsLock.PlacementCode}, {x.x.roleDetailsLock.Name}"
                        : x.x.roleDetailsLock.Name
            })

            .Select(x => new Role(
                x.x.x.roleDetailsLock.Id,
                x.name,
                x.x.x.isSelected,
                x.x.warning)));

        return mobilePermissions;
    }

    public RoleCollection ProjectLock(LockWithDetails lockWithDetails)
    {
        var roles = new List<Role>();
        var mobilePermissions = new RoleCollection(roles);

        // Yields one Role for each Remote entry in AccessTypes, so repeated Remote values give
        // repeated rows with the same lock Id. None of these rows is selected or warned, and a
        // lock with no Remote entry yields an empty list.
        roles.AddRange(
            lockWithDetails.AccessTypes
            .Where(x => x == AccessType.Remote)

            .Select(x => new
            {
                x,
                isSelected = false
            })

            .Select(x => new
            {
                x,
                warning = false
            })

            .Select(x => new
            {
                x,
                name = !string.IsNullOrEmpty(lockWithDetails.PlacementCode)
                        ? $"{lockWithDetails.PlacementCode}, {lockWithDetails.Name}"
                        : lockWithDetails.Name
            })

            .Select(x => new Role(
                lockWithDetails.Id,
                x.name,
                x.x.x.isSelected,
                x.x.warning)));

        return mobilePermissions;
    }
}
