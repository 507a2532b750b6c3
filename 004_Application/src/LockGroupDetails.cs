/// <summary>
/// One page of lock groups with the server's total count. Written for the first commit's callers
/// (ILockGroupService, LockGroupsService), which use it but did not declare it.
/// </summary>
public class LockGroupDetails(List<Document> groups, int totalCount)
{
    public int TotalCount { get; } = totalCount;

    public List<Document> GetGroups() => groups;
}
