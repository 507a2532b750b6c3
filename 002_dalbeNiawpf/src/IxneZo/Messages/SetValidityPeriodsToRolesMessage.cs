/*
 * Carries validity periods and role ids as two IList references shared with whoever built the
 * message, not as copies.
 */
using dalbeNia.wpf.IxneZo.Users;

namespace dalbeNia.wpf.IxneZo.Messages;

internal class SetValidityPeriodsToRolesMessage(IList<ValidityPeriodViewModel> validityPeriods, IList<Guid> roleIds)
{
    public IList<ValidityPeriodViewModel> ValidityPeriods => validityPeriods;
    public IList<Guid> RoleIds => roleIds;
}
