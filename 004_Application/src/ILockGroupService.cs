/*
 * Reads lock groups: the first one, all as Documents, filtered details, and a count.
 */
using JaldaTra.Domain.Locks.Get;

public interface ILockGroupService
{
    Task<LockGroupDetails> GetFirstLockGroup();
    Task<List<Document>> GetAllLockGroups();
    Task<LockGroupDetails> GetLockGroupsFiltered(LockGroupsQueryParameters queryParams);
    Task<int> GetLockGroupCount();
}
