using JaldaTra.Application.Roles;
using JaldaTra.Application.Shares;

public partial class PremiseShareService
{
    /// <summary>
    /// Shares given by one owner to one email under one name become one combined share of the
    /// premise: its id is composed from owner, name and premise, it lists every share id and the
    /// names of the locks the shares grant, takes the first share's validity period, and names the
    /// owner as SharedBy (full name, or email when no name is set). GetTagsByIds calls it; the
    /// first commit declared this class partial and left this piece out.
    /// </summary>
    private async Task<List<CombinedShare>> GroupSharesAsync(List<RoleShare> shares, PremiseSnapshot? premise)
    {
        var combined = new List<CombinedShare>();
        foreach (var group in shares.GroupBy(share => (share.OwnerId, share.DisplayName, share.Slug)))
        {
            var first = group.First();
            var owner = await _userRepository.GetUserById(group.Key.OwnerId);
            var ownerName = string.Join(" ", new[] { owner?.FirstName, owner?.LastName }.Where(part => !string.IsNullOrWhiteSpace(part)));

            combined.Add(new CombinedShare(
                BuildComposedKey(group.Key.OwnerId, group.Key.Slug, premise?.Id ?? Guid.Empty),
                group.Select(share => share.Id).ToList(),
                group.Key.DisplayName,
                group.SelectMany(share => share.Grantee.Items.Select(item => item.Name)).Distinct().ToList(),
                new ValidityPeriod(first.Id, first.Scope.FromDate, first.Scope.ToDate, first.Scope.SearchText),
                group.Key.Slug,
                string.IsNullOrEmpty(ownerName) ? owner?.Email ?? string.Empty : ownerName,
                premise?.Id ?? Guid.Empty));
        }

        return combined;
    }
}
