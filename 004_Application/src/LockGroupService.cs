/*
 * Forwards lock-group creation, renaming, deletion and lock membership changes to the injected
 * ILocksProvider. Names and descriptions are packed into AddOrUpdateLockGroupParameters, and no
 * other state is kept.
 */
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Locks;
using JaldaTra.Domain.LockGroups;

public class LockGroupService : IPersistenceService
{
    private readonly ILocksProvider _locksProvider;

    public LockGroupService(ILocksProvider locksProvider)
    {
        _locksProvider = locksProvider;
    }

    public async Task LinkEntities(Guid lockId, Guid lockGroupId)
    {
        await _locksProvider.AddLockToLockGroup(lockId, lockGroupId);
    }

    /// <summary>
    /// Calls AddLockGroup, so each call creates a group instead of searching, and the
    /// PersistedEntity comes straight from the provider.
    /// </summary>
    public async Task<PersistedEntity> FindEntity(string name, string description)
    {
        var createLockGroupParameters = new AddOrUpdateLockGroupParameters(name)
        {
            Description = description
        };

        return await _locksProvider.AddLockGroup(createLockGroupParameters);
    }

    public async Task DeleteEntity(Guid lockGroupId)
    {
        await _locksProvider.DeleteLockGroup(lockGroupId);
    }

    public async Task UpdateEntity(Guid lockGroupId, string newName, string description)
    {
        // Reuses the creation parameter type for the new name and description, while lockGroupId
        // selects the group to update.
        var updateLockGroupParameters = new AddOrUpdateLockGroupParameters(newName)
        {
            Description = description
        };

        await _locksProvider.UpdateLockGroup(lockGroupId, updateLockGroupParameters);
    }

    /// <summary>
    /// Arguments go lock first, then group, matching LinkEntities.
    /// </summary>
    public async Task UnlinkEntities(Guid lockId, Guid lockGroupId)
    {
        await _locksProvider.RemoveLockFromLockGroup(lockId, lockGroupId);
    }
}
