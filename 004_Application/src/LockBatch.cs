/// <summary>
/// Groups role-assigned locks and optional keys under one batch id; null keys become an empty list.
/// </summary>
public class LockBatch(Guid batchId, List<RoleAssignment> locks, IList<IIdentifiedItem>? keys = null)
{
    public Guid BatchId { get; } = batchId;
    public List<RoleAssignment> Locks { get; } = locks;
    public IList<IIdentifiedItem> Keys { get; } = keys ?? [];
}
