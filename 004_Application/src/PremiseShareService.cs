/*
 * Turns the completed role shares recorded for a list of premises into shared-access roles.
 * GetTagsByIds fetches each premise and its shares, keeps only completed shares and passes them
 * with the premise to GroupSharesAsync. FilterRoleTags then maps each grouped share to a role,
 * attaching only the items that the share's locks name.
 */
using System.Security.Cryptography;
using System.Text;
using JaldaTra.Application.Premises;
using JaldaTra.Application.Roles;
using JaldaTra.Shared.Roles;
using JaldaTra.Application.Shares;
using JaldaTra.Application.Common;

public partial class PremiseShareService : IRoleTagLoader
{
    private readonly IRoleRepository _roleRepository;
    private readonly IPremiseQueries _premiseQueries;
    private readonly IUserRepository _userRepository;

    public PremiseShareService(IRoleRepository roleRepository, IPremiseQueries premiseQueries, IUserRepository userRepository)
    {
        _userRepository = userRepository;
        _roleRepository = roleRepository;
        _premiseQueries = premiseQueries;
    }

    /// <summary>
    /// Premises are handled one after another, so results keep the order of the input ids; an empty
    /// list returns an empty list.
    /// </summary>
    public async Task<List<CombinedShare>> GetTagsByIds(List<Guid> premiseIds, string? roleName = null)
    {
        var combinedShares = new List<CombinedShare>();
        foreach (var premiseId in premiseIds)
        {
            var premise = await _premiseQueries.GetPremiseAsync(premiseId);
            // A null roleName keeps every share for the premise.
            var roleShares = await GetRoleSharesAsync(premiseId, roleName);
            combinedShares.AddRange(await GroupSharesAsync(roleShares.Where(x => x.Status == RoleShareStatus.Completed).ToList(), premise));
        }

        return combinedShares;
    }

    public async Task<List<RoleWithValidityPeriod>> FilterRoleTags(List<Guid> premiseIds, string roleName, List<IIdentifiedItem> items)
    {
        var combinedShares = await GetTagsByIds(premiseIds, roleName);
        return combinedShares.Select(x => ToSharedRole(x, items)).ToList();
    }

    /// <summary>
    /// The role gets an empty string in its third field and exactly one premises entry and one
    /// validity period, both taken from the share.
    /// </summary>
    private RoleWithValidityPeriod ToSharedRole(CombinedShare share, List<IIdentifiedItem> items)
    {
        return new SharedRoleWithValidityPeriod(
            share.Id,
            share.Name,
            "",
            [share.Premises],
            [share.ValidityPeriod],
            RoleType.SharedAccess,
            share.ValidityPeriod.TimeZone,
            items.Where(x => share.Locks.Contains(x.Name)).ToList(),
            share.SharedBy
        );
    }

    private async Task<List<RoleShare>> GetRoleSharesAsync(Guid premiseId, string? shareName = null)
    {
        var roleShares = await _roleRepository.GetRolesForPremisesBySharedPremiseId(premiseId);
        // Matching ignores case, so "Guest" matches a share named "guest".
        if (shareName != null)
            return roleShares.Where(x => x.DisplayName.Equals(shareName, StringComparison.OrdinalIgnoreCase)).ToList();

        return roleShares.ToList();
    }

    /// <summary>
    /// MD5 yields 16 bytes, the exact size a Guid takes, so the same owner, name and premise always
    /// give the same Guid.
    /// </summary>
    private Guid BuildComposedKey(Guid ownerId, string name, Guid premiseId)
    {
        var composedKey = $"{ownerId}-{name}-{premiseId}";
        return new Guid(MD5.HashData(Encoding.UTF8.GetBytes(composedKey)));
    }
}
