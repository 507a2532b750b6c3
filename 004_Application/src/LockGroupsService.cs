/*
 * Fetches lock groups from the locks provider and wraps each result as a LockGroupDetails of
 * mapped summaries plus the provider's total count. GetAllLockGroups and GetFirstLockGroup both go
 * through GetLockGroupsFiltered with different view filters. GetLockGroupCount calls the provider
 * directly.
 */
using JaldaTra.Domain.Locks;
using JaldaTra.Domain.Locks.Get;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;

public class LockGroupsService : ILockGroupService {
    readonly ILocksProvider _locksProvider;

    public LockGroupsService(ILocksProvider locksProvider) {
        _locksProvider = locksProvider;
    }

    public async Task<List<Document>> GetAllLockGroups() {
        var parameters = new LockGroupsQueryParameters(LockQueryViewFilter.Roles);
        var groups = await GetLockGroupsFiltered(parameters);

        // Groups whose item list is empty are dropped, so a group with zero items never reaches
        // the caller.
        return groups.GetGroups().Where(g => g.GetItems().Count != 0).ToList();
    }

    public async Task<LockGroupDetails> GetFirstLockGroup() {
        var parameters = new LockGroupsQueryParameters(LockQueryViewFilter.Edit) { Sort = "Name", Order = OrderBy.Asc };
        return await GetLockGroupsFiltered(parameters);
    }

    public async Task<LockGroupDetails> GetLockGroupsFiltered(LockGroupsQueryParameters parameters) {
        var groups = await _locksProvider.GetLockGroups(parameters);

        return new LockGroupDetails(LockGroupMappingExtensions.ToLockGroupSummaries(groups.Data), groups.TotalCount);
    }

    public async Task<int> GetLockGroupCount() {
        // A page size of one keeps the fetched data to a single row, since only TotalCount is
        // read.
        var parameters = new LockGroupsQueryParameters(LockQueryViewFilter.Edit) { Page = 1, PageSize = 1 };
        var groups = await _locksProvider.GetLockGroups(parameters);

        return groups.TotalCount;
    }
}
