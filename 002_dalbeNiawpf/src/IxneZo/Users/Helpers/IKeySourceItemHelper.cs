/*
 * Builds key source items from roles, optionally with Guid-keyed validity period lists that
 * default to null.
 */
namespace dalbeNia.wpf.IxneZo.Users.Helpers;

public interface IKeySourceItemHelper
{
    ICollection<KeySourceItem> CreateKeySourceItems(IEnumerable<RoleWithValidityPeriod> roles, Dictionary<Guid, List<JaldaTra.Application.Roles.ValidityPeriod>> overriddenValidityPeriods = null);
}
