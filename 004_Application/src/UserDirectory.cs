using JaldaTra.Domain.Users;
using JaldaTra.Domain.Users.Get;
using JaldaTra.Shared;

public class UserDirectory(IUsersProvider usersProvider, IPermissionChecker permissionAppService)
    : IItemFetcher
{
    public async Task<IEnumerable<ShareGrant>> FetchItemsByIds(List<Guid> memberRoleIds)
    {
        // Callers without ManageUsers get an empty result rather than an error, and no users are
        // queried.
        if (!permissionAppService.HasRole("ManageUsers"))
        {
            return [];
        }

        // create a list for saving our fetched data
        var users = await memberRoleIds.SelectBatchesAsync<Guid, UserDto>(10, async batch =>
        {
            // Each query covers up to 10 role ids, so a user holding roles in several batches is
            // returned more than once.
            var usersResult = await usersProvider.GetUsers(new UserQueryParameters
            {
                Sort = "lastName",
                Order = OrderBy.Asc,
                Roles = batch
            });
            return usersResult.Data;
        });


        // reduce the data so that the same user is only kept once
        var reducedUsers = users
            .GroupBy(u => u.Id)
            .Select(g => g.First())
            .ToList();


        // iterate over all member ids to take advantage of the fact that they are sorted by last name
        return memberRoleIds.Select((memberId) =>
        {
            // A role id that no user holds still yields an entry with a count of zero.
            var filteredUsers = reducedUsers.Where(u => u.Roles.Select(r => r.Id).Contains(memberId));
            var filteredUsersList = filteredUsers
                .Select(u => new LabelPair(u.FirstName, u.LastName))
                .ToList();
            return new ShareGrant(filteredUsers.Count(), filteredUsersList, memberId);
        });
    }
}
