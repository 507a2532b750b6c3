using JaldaTra.Application.Common;
using JaldaTra.Application.Shares;

/// <summary>
/// The shared-role reads of PremiseShareService, under which ServiceRegistry registers it. Written
/// from PremiseShareService's public members, which the first commit declared without the
/// interface.
/// </summary>
public interface IRoleTagLoader
{
    Task<List<CombinedShare>> GetTagsByIds(List<Guid> premiseIds, string? roleName = null);

    Task<List<RoleWithValidityPeriod>> FilterRoleTags(List<Guid> premiseIds, string roleName, List<IIdentifiedItem> items);
}
