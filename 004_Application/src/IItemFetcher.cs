/// <summary>
/// The user reads of UserDirectory, under which ServiceRegistry registers it. Written from
/// UserDirectory's public member, which the first commit declared without the interface.
/// </summary>
public interface IItemFetcher
{
    Task<IEnumerable<ShareGrant>> FetchItemsByIds(List<Guid> memberRoleIds);
}
