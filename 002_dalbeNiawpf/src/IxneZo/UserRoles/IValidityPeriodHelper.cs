/*
 * Validity period checks of a sender against a collection; one takes a property name and returns a
 * bool, the other returns nothing.
 */
using dalbeNia.wpf.IxneZo.Users;

namespace dalbeNia.wpf.IxneZo.UserRoles;

public interface IValidityPeriodHelper
{
    bool CheckValidityPeriodConflicts(
        ValidityPeriodViewModel sender,
        string propertyName,
        IEnumerable<ValidityPeriodViewModel> validityPeriods);

    void CheckValidityPeriodsEndDatesAndOverlapping(
        ValidityPeriodViewModel sender,
        IEnumerable<ValidityPeriodViewModel> validityPeriods);
}
