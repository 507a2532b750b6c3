/*
 * Handles lock commands by delegating to a locks provider and then keeping related state in step.
 * After a lock is created, updated or renamed, it refreshes keys for the lock's place and time
 * zone. When an in-use lock moves to another place, the lock is moved between the roles attached
 * to those places. Role changes fetch an assignment from the device repository, edit its role's
 * lock list in memory, and write the whole role back through the resource store. Audit-trail
 * changes are applied to the newest device version, after preparing a planned version when one is
 * needed.
 */
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Locks;
using JaldaTra.Domain.Locks.Create;
using JaldaTra.Shared.Locks;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;

using JaldaTra.Application.Roles;

internal class LockService : ILockCommandService
{

    private readonly ILocksProvider _locksProvider;
    private readonly IKeyUpdater _keyUpdater;
    private readonly IResourceStore _resourceStore;
    private readonly IDeviceRepository _deviceRepository;
    private readonly IPermissionChecker _permissionChecker;
    public LockService(
        ILocksProvider locksProvider,
        IKeyUpdater keyUpdater,
        IResourceStore resourceStore,
        IDeviceRepository deviceRepository,
        IPermissionChecker permissionChecker)
    {
        _locksProvider = locksProvider;
        _keyUpdater = keyUpdater;
        _resourceStore = resourceStore;
        _deviceRepository = deviceRepository;
        _permissionChecker = permissionChecker;
    }

    /// <summary>
    /// Cancelling passes its arguments to SetOnlineModuleTask, while StartLockTask passes the same
    /// kind of arguments to SetS50LockTask; neither method adds checks of its own.
    /// </summary>
    public async Task CancelLockTask(Guid id, LockTaskType lockTaskType)
    {
        await _locksProvider.SetOnlineModuleTask(id, lockTaskType);
    }

    public async Task StartLockTask(Guid id, LockTaskType lockTaskType)
    {
        await _locksProvider.SetS50LockTask(id, lockTaskType);
    }

    public async Task CreateLock(Guid? blockListId, string name, string description, string serialNumber, string timeZoneId, string placement, string cylinderExtension, Guid place, bool isAuditTrailCollected)
    {
        var lockToCreate = await _locksProvider.CreateS50Lock(blockListId, name, description, serialNumber, timeZoneId, placement, cylinderExtension, place);
        // Audit-trail collection is set on the version marked newest, and Single throws if the
        // created lock has no such version or more than one. The flag fills two option slots and
        // false fills the other two.
        _ = await _locksProvider.UpdateS50VersionOptions(lockToCreate.Id, lockToCreate
            .Device
            .Versions
            .Single(x => x.IsNewest)
            .Id, isAuditTrailCollected, false, isAuditTrailCollected, false);

        // The key refresh runs only after both provider calls succeed, so an exception in either
        // skips it.
        await _keyUpdater.UpdateKey(place, timeZoneId);
    }

    public async Task UpdateLock(Guid id, string name, string description, string timeZoneId, Guid placeId, Guid? blockListId, string placement, string cylinderExtension, bool isAuditTrailCollected)
    {
        // The stored lock is read first because its serial number is passed back unchanged and its
        // premise is compared below to detect a move.
        var existingLock = await _locksProvider.GetS50Lock(id);
        // A null placement or cylinder extension is stored as an empty string.
        var lockToUpdate = await _locksProvider.UpdateS50Lock(id, name, description, existingLock.Device.SerialNumber, timeZoneId, placeId, placement ?? string.Empty, cylinderExtension ?? string.Empty, blockListId);

        // Version options are changed only when the requested audit flag differs from the newest
        // version's. For example, a newest version with false and a request of true goes through
        // SelectS50LockVersion, which may create or replace a planned version.
        if (lockToUpdate.Device.Versions.Single(x => x.IsNewest).IsAuditTrailCollected != isAuditTrailCollected)
        {
            var version = await SelectS50LockVersion(lockToUpdate);
            _ = await _locksProvider.UpdateS50VersionOptions(lockToUpdate.Id, version.Id, isAuditTrailCollected, false, isAuditTrailCollected, false);
        }

        await _keyUpdater.UpdateKey(placeId, timeZoneId);

        // Roles are reassigned only for a lock that is in use and has changed premises. The lock
        // is removed from the old premise's role first, then added to the new one.
        if (placeId != existingLock.Premise.Id && lockToUpdate.InUse)
        {
            await RemoveLockFromPremise(existingLock.Id, existingLock.Premise.Id);
            await AddLockToPremiseRole(existingLock, placeId);
        }
    }

    public async Task RenameLock(Guid id, string description)
    {
        var lockToUpdate = await _locksProvider.GetS50Lock(id);
        // Only the description changes; name, serial number, time zone, premise, placement,
        // cylinder extension and block list are copied from the stored lock.
        _ = await _locksProvider.UpdateS50Lock(id, lockToUpdate.Name, description, lockToUpdate.Device.SerialNumber, lockToUpdate.Device.TimeZoneId, lockToUpdate.Premise.Id, lockToUpdate.Placement, lockToUpdate.Device.CylinderExtension, lockToUpdate.Device.BlocklistId);
        await _keyUpdater.UpdateKey(lockToUpdate.Premise.Id, lockToUpdate.Device.TimeZoneId);
    }

    public async Task DeleteLock(Guid id)
    {
        await _locksProvider.DeleteLock(id);
    }

    public async Task AddLockToPremiseRole(S50LockDto lockDto, Guid placeId)
    {
        // Without the ManageRoles role the method returns without error, so the caller gets no
        // sign that nothing changed.
        if (!_permissionChecker.HasRole("ManageRoles"))
        {
            return;
        }

        var assignment = await _deviceRepository.GetDeviceById(placeId);
        if (assignment == null)
        {
            return;
        }

        // A lock already in the role is left as it is and nothing is written. A new entry gets an
        // empty first collection and Key as the only access type in both lists.
        if (!assignment.Role.Locks.ToList().Any(x => x.Id == lockDto.Id))
        {
            assignment.Role.Locks.Add(new LockWithAccessTimes(lockDto.Id, lockDto.Name, lockDto.Placement, placeId, lockDto.Device.SerialNumber, [], [AccessType.Key], [AccessType.Key]));
            await RefreshRoleAccess(assignment.Role);
        }
    }

    public async Task AddInUseLocksToPremiseRoles(List<Guid> lockIds)
    {
        // The permission is checked once before any lock is fetched, and each AddLockToPremiseRole
        // call checks it again.
        if (!_permissionChecker.HasRole("ManageRoles"))
        {
            return;
        }

        foreach (var lockId in lockIds)
        {
            var lockDto = await _locksProvider.GetS50Lock(lockId);
            // Locks not in use are skipped, and each in-use lock is added to the role of its own
            // premise.
            if (lockDto.InUse)
            {
                await AddLockToPremiseRole(lockDto, lockDto.Premise.Id);
            }
        }
    }

    private async Task RefreshRoleAccess(RoleWithDetails role)
    {
        // The role's whole access set is replaced with its current locks, lock groups and access
        // time type, so the role object must hold the complete state and not only the change.
        await _resourceStore.ReplaceResourceAccess(role.Id, role.Locks, role.LockGroups, role.AccessTimeType);
    }

    private async Task RemoveLockFromPremise(Guid lockId, Guid placeId)
    {
        if (!_permissionChecker.HasRole("ManageRoles"))
        {
            return;
        }

        var assignment = await _deviceRepository.GetDeviceById(placeId);
        if (assignment == null)
        {
            return;
        }

        // SingleOrDefault throws if the role lists the same lock twice. If the lock is absent,
        // nothing is written.
        var currentEntry = assignment.Role.Locks.ToList().SingleOrDefault(x => x.Id == lockId);
        if (currentEntry != null)
        {
            assignment.Role.Locks.Remove(currentEntry);
            await RefreshRoleAccess(assignment.Role);
        }
    }

    private async Task<S50LockVersionDto> SelectS50LockVersion(S50LockDto lockDto)
    {
        var newestVersion = lockDto.Device.Versions.Single(x => x.IsNewest);
        if (newestVersion.State == DeviceStatus.Planned)
        {
            // A planned Clear version is deleted and replaced by a new planned Program version,
            // while any other planned version is reused as it is.
            if (newestVersion.WorkType == WorkType.Clear)
            {
                await _locksProvider.DeleteS50Version(lockDto.Id, newestVersion.Id);
                return await _locksProvider.SetS50LockToPlannedState(lockDto.Id, WorkType.Program);
            }

            return newestVersion;
        }

        // When the newest version is not planned, a new planned version is requested. For example,
        // a Programmed newest version leads to SetS50LockToPlannedState(id, Program).
        var workType = WorkType.Program;
        if (newestVersion.State == DeviceStatus.Planned
            && !lockDto.Device.Versions.Any(x => x.State is >= DeviceStatus.PacketCreated and <= DeviceStatus.Programmed))
        {
            workType = WorkType.Utilize;
        }

        return await _locksProvider.SetS50LockToPlannedState(lockDto.Id, workType);
    }
}
