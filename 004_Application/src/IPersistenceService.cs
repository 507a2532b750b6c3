using JaldaTra.Domain.Common;

public interface IPersistenceService
{
    Task UpdateEntity(Guid id, string name, string value);
    Task<PersistedEntity> FindEntity(string name, string value);
    Task DeleteEntity(Guid id);
    /// <summary>
    /// Link and Unlink take the parent first and the child second; swapping them reverses the
    /// relation.
    /// </summary>
    Task LinkEntities(Guid parentId, Guid childId);
    Task UnlinkEntities(Guid parentId, Guid childId);
}
