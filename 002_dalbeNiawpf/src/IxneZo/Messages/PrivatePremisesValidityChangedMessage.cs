/*
 * Carries a premise role id, a read-only list of validity periods and a time zone string, each
 * returned as passed in.
 */
using dalbeNia.wpf.IxneZo.Users;

namespace dalbeNia.wpf.IxneZo.Messages;

internal class PrivatePremisesValidityChangedMessage(Guid premiseRoleId, IReadOnlyList<ValidityPeriodViewModel> validityPeriods, string selectedTimeZone)
{
    public Guid PremiseRoleId => premiseRoleId;
    public IReadOnlyList<ValidityPeriodViewModel> ValidityPeriods => validityPeriods;
    public string SelectedTimeZone => selectedTimeZone;
}
