/*
 * Reads locks and their details: active or all locks, a page with its total count, and task lists
 * for an S50 lock or an online module. It also gets single locks by id or serial number, plus
 * summaries, identifier lists and a count.
 */
using JaldaTra.Application.Locks;
using JaldaTra.Domain.Locks.Get;

public interface ILockRepository
{
    Task<List<LockWithDetails>> GetActiveLocks();
    Task<List<LockWithDetails>> GetAllLocks();
    Task<(int totalCount, List<LockWithDetails> Locks)> GetLocksPage(LockQueryParameters queryParams);
    Task<List<LockTaskHolder>> GetS50LockTasks(Guid lockId, LockGroupsQueryParameters queryParams);
    Task<List<LockTaskHolder>> GetOnlineModuleTasks(Guid onlineModuleId, LockGroupsQueryParameters queryParams);
    Task<LockedDevice> GetLockById(Guid id);
    Task<LockedDevice> GetLockBySerialNumber(string serialNumber);
    Task<ICollection<TagCollection>> GetLockSummaries();
    Task<List<IIdentifiedItem>> GetAllLockIdentifiers();
    Task<List<IIdentifiedItem>> GetLockIdentifiers(Guid id);
    Task<int> GetLockCount();
    /// <summary>
    /// These cylinder checks classify by the lock's name string, not by id.
    /// </summary>
    Task<bool> IsHighSecurityCylinder(string name);
    Task<bool> IsMaximusCylinder(string name);
    Task<bool> IsHybridCylinder(string name);
    /// <summary>
    /// This is the only synchronous check here; the other cylinder checks return Task&lt;bool&gt; and
    /// must be awaited.
    /// </summary>
    bool IsHybridCylinderFromCache(string name);
}
