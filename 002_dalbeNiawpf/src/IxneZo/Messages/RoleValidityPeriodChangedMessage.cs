/*
 * Holds a role id and a List of ValidityPeriod by reference, so changes to that list are seen by
 * both sender and reader.
 */
using JaldaTra.Application.Roles;

namespace dalbeNia.wpf.IxneZo.Messages;

internal class RoleValidityPeriodChangedMessage(Guid roleId, List<ValidityPeriod> validityPeriods)
{
    public Guid RoleId => roleId;
    public List<ValidityPeriod> ValidityPeriods => validityPeriods;
}
