/*
 * Reads roles from the role provider and maps them into list, summary and paging results. Paging
 * is stateful: LoadSummary stores the provider's next and previous page tokens in fields, and
 * GetNextPage reuses the stored next token, so LoadSummary must run first with queryParameters
 * set.
 */
using JaldaTra.Domain.Roles;
using JaldaTra.Shared.Roles;
using JaldaTra.Domain.Roles.Create;
using JaldaTra.Domain.Roles.Update;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Application.Roles;

public partial class RoleRepository : IRoleRepository
{
    public async Task<IEnumerable<RoleWithDetails>> GetRolesList()
    {
        var res = await roleProvider.GetAllRoles(new RoleQueryParameters
        {
            RoleType = RoleType.Basic,
        });

        var roles = res.Data;

        return [.. roles.Select(q => q.ToRoleWithDetails())];
    }

    public async Task<IList<RoleSummary>> GetRoleSummaries(IList<Guid> roleIds)
    {
        // Each role id's premises are loaded once, one awaited call at a time, and kept in
        // premisesByRole for later calls.
        foreach (var roleId in roleIds)
        {
            if (premisesByRole.ContainsKey(roleId)) continue;

            premisesByRole.TryAdd(roleId, await LoadPremises(roleId));
        }

        // Only entries for the requested ids are kept, and their lists are flattened into one
        // list.
        return premisesByRole
            .Where(q => roleIds.Contains(q.Key))
            .Select(q => q.Value)
            .SelectMany(q => q)
            .ToList();
    }

    public async Task<DataRecord> GetFirstRole()
    {
        var res = await roleProvider.GetAllRoles(new RoleQueryParameters
        {
            RoleType = RoleType.Basic,
        });

        return res.Data.Select(RoleMappings.ToRole).FirstOrDefault();
    }

    public async Task<RoleListResult> GetNextPage()
    {
        // With no stored token or parameters, an empty result with count 0 is returned.
        if (searchTerm == null || queryParameters == null)
            return new RoleListResult(0, new List<DataRecord>());

        queryParameters.PageToken = searchTerm;

        return await LoadSummary();
    }

    public async Task<RoleListResult> LoadSummary()
    {
        var res = await roleProvider.GetRoles(queryParameters);

        // These tokens drive the next GetNextPage call.
        searchTerm = res.NextPageToken;
        filter = res.PrevPageToken;

        return new RoleListResult(
            res.Data.Count,
            res.Data.Select(RoleMappings.ToRole).ToList()
        );
    }
}
