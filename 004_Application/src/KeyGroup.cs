/// <summary>
/// Pairs a group id with role assignments; the given list is kept and returned as is, uncopied.
/// </summary>
public class KeyGroup
{
    private readonly Guid m_groupId;
    private readonly List<RoleAssignment> m_items;

    public KeyGroup(Guid groupId, List<RoleAssignment> items)
    {
        m_groupId = groupId;
        m_items = items;
    }

    public Guid GetGroupId() => m_groupId;

    public List<RoleAssignment> GetItems() => m_items;
}
