/*
 * Names which one of a period's four date and time inputs changed.
 */
namespace JaldaTra.Domain.Users.Validations;

public enum ValidityPeriodChangedProperty
{
    StartDate,
    StartTime,
    EndDate,
    EndTime
}
