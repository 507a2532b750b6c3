/*
 * Answers blocklist read queries by combining a blocklists provider, a locks provider and a role
 * repository. Paged listings pass pagination straight to the blocklists provider, and summaries
 * then ask the locks provider once per blocklist for its devices. Entry lookups start from a
 * role's locks and resolve, in batches, which blocklists those locks belong to. They then load
 * those blocklists in batches too. Results of entry lookups are kept in a dictionary shared by
 * every call on this instance, and nothing in this class removes them.
 */
using JaldaTra.Application.Blocklists;
using JaldaTra.Domain;
using JaldaTra.Domain.Blocklists;
using JaldaTra.Domain.Blocklists.Get;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Locks;
using System.Collections.Concurrent;
using System.Linq;

public class BlocklistCatalog(
    IBlocklistsProvider _blocklistsProvider,
    ILocksProvider _locksProvider,
    IRoleRepository _roleRepository
    ) : IBlocklistQueries
{
    /// <summary>
    /// Keys are the ids given to GetBlocklistEntriesByIds, each of which GetBlocklistEntries loads
    /// as a role id; values are copies of that call's result.
    /// </summary>
    private readonly ConcurrentDictionary<Guid, List<KeyedRecord>> _cachedLocksByBlocklistId = new();

    public async Task<IList<BlocklistGroup>> GetBlocklistGroupsPage(PaginationQueryParameters query)
    {
        var blocklists = await _blocklistsProvider.GetBlocklists(new()
        {
            Page = query.Page,
            PageSize = query.PageSize,
            Sort = query.Sort,
            Order = query.Order,
        });

        return blocklists.Data.Select(b => new BlocklistGroup(b.Id, b.Name)).ToList();
    }

    public async Task<IList<EntityCollection>> GetBlocklistSummariesPage(PaginationQueryParameters query)
    {
        var result = new List<EntityCollection>();

        var blocklists = await _blocklistsProvider.GetBlocklists(new()
        {
            Page = query.Page,
            PageSize = query.PageSize,
            Sort = query.Sort,
            Order = query.Order,
        });

        foreach (var blocklist in blocklists.Data)
        {
            // One awaited request per blocklist on the page, made one after another.
            var devicesInBlocklist = await _locksProvider.GetAllDevicesInBlocklist(new()
            {
                BlocklistId = blocklist.Id,
            });

            result.Add(new EntityCollection(
                blocklist.Id,
                blocklist.Name,
                devicesInBlocklist.Data.Select(d => new NamedEntity(d.Id, d.Name)).ToList()
            ));
        }

        return result;
    }

    public async Task<int> GetBlocklistGroupCount()
    {
        // Only TotalCount is read, so a single-item page is enough to get it.
        var blocklistsWithDetails = await _blocklistsProvider.GetBlocklists(new()
        {
            PageSize = 1,
        });

        return blocklistsWithDetails.TotalCount;
    }

    public async Task<BlocklistGroup> GetBlocklistGroup(Guid blocklistId)
    {
        try
        {
            var blocklist = await _blocklistsProvider.GetBlocklist(blocklistId);

            return BlocklistMapping.ToBlocklistGroup(blocklist);
        }
        catch (IxneZoForbiddenException)
        {
            // A forbidden blocklist still yields a group with its id and a masked name instead of
            // an exception.
            return new BlocklistGroup(blocklistId, "*****");
        }
    }

    public async Task<IList<KeyedRecord>> GetBlocklistEntriesByIds(HashSet<Guid> lockIds)
    {
        foreach (var lockId in lockIds)
        {
            // If two calls miss the same id at once, both load it and TryAdd keeps whichever list
            // is stored first.
            if (!_cachedLocksByBlocklistId.ContainsKey(lockId))
            {
                var nested = await GetBlocklistEntries(lockId);
                _cachedLocksByBlocklistId.TryAdd(lockId, [.. nested]);
            }
        }

        // Merges the cached lists of the requested ids and keeps one record per GetId value, so a
        // blocklist reached from ids A and B appears once.
        return [.. _cachedLocksByBlocklistId
            .Where(x => lockIds.Contains(x.Key))
            .Select(x => x.Value)
            .SelectMany(x => x)
            .GroupBy(x => x.GetId())
            .Select(x => x.First())];
    }

    public async Task<IList<KeyedRecord>> GetBlocklistEntries(Guid id)
    {
        var role = await _roleRepository.GetRoleWithDetails(id);

        // Lock ids are sent in batches no longer than MaximumQueryGuidListLength, each through
        // LoadLockedBlocklistIdsAsync.
        var lockedBlocklistIds = await BatchExtensions.SelectBatchesAsync(
            role.AllLocks.Select(l => l.Id),
            QueryConstants.MaximumQueryGuidListLength,
            LoadLockedBlocklistIdsAsync);

        var blocklistIds = lockedBlocklistIds.Distinct().ToList();

        var blocklists = await BatchExtensions.SelectBatchesAsync(blocklistIds, QueryConstants.MaximumQueryGuidListLength, LoadBlocklistDtosAsync);

        // Single requires exactly one count group whose id matches each loaded blocklist.
        return blocklists
            .Select(b => new KeyedRecord(
                b.Id,
                b.Name,
                GuidCount.CountGroups(blocklistIds).Single(g => g.Id == b.Id).Count))
            .ToList();
    }

    /// <summary>
    /// Returns the ids of the blocklists that the provider links to this batch of locks.
    /// </summary>
    private async Task<IEnumerable<Guid>> LoadLockedBlocklistIdsAsync(List<Guid> lockIds)
    {
        return (await _locksProvider.GetBlocklistsByLocks(new()
        {
            LockIds = lockIds
        })).Data.Select(b => b.Id);
    }

    /// <summary>
    /// Loads the blocklist records for one batch of ids.
    /// </summary>
    private async Task<IEnumerable<BlocklistDto>> LoadBlocklistDtosAsync(List<Guid> ids)
    {
        return (await _blocklistsProvider.GetBlocklists(new()
        {
            BlocklistIds = ids
        })).Data;
    }
}
