/// <summary>
/// A lock group with its locks, as the lock-group service lists it and the lock-group wizard
/// edits it. Written for the first commit's callers (LockGroupMappingExtensions,
/// LockGroupsService, LockGroupSyncer, ManageLockGroupsRouteParameters), which use it but did not
/// declare it.
/// </summary>
public class Document(Guid id, string name, string? description, List<LockPlacement> items, int totalLockCount) : JaldaTra.Application.Common.IDataEntity
{
    public Guid Id { get; private set; } = id;

    public string Name { get; } = name;

    /// <summary>
    /// The group's lock count on the server, which can exceed the locks listed in a page.
    /// </summary>
    public int TotalLockCount { get; } = totalLockCount;

    public string? GetDescription() => description;

    public List<LockPlacement> GetItems() => items;

    /// <summary>
    /// Set once the server has created the group, so later steps link its locks to the new Id.
    /// </summary>
    public void SetId(Guid value) => Id = value;
}
