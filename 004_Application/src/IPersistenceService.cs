using JaldaTra.Domain.Common;

public interface IPersistenceService
{
    Task UpdateEntity(Guid id, string name, string value);
    Task<PersistedEntity> FindEntity(string name, string value);
    Task DeleteEntity(Guid id);
    /// <summary>
    /// Link and Unlink take the lock first and the lock group second, the order ILocksProvider
    /// takes them in; swapping them passes the group as the lock.
    /// </summary>
    Task LinkEntities(Guid lockId, Guid lockGroupId);
    Task UnlinkEntities(Guid lockId, Guid lockGroupId);
}
