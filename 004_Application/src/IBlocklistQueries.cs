/*
 * Reads blocklist groups and their KeyedRecord entries, for one id or a set of ids, plus paged
 * group and summary lists and a group count.
 */
using JaldaTra.Application.Blocklists;
using JaldaTra.Domain.Common;

public interface IBlocklistQueries
{
    Task<BlocklistGroup> GetBlocklistGroup(Guid id);
    Task<IList<KeyedRecord>> GetBlocklistEntries(Guid id);
    Task<IList<KeyedRecord>> GetBlocklistEntriesByIds(HashSet<Guid> ids);
    Task<IList<BlocklistGroup>> GetBlocklistGroupsPage(PaginationQueryParameters paginationParams);
    Task<int> GetBlocklistGroupCount();
    Task<IList<EntityCollection>> GetBlocklistSummariesPage(PaginationQueryParameters paginationParams);
}
