/*
 * Contract for checking validity periods whose start and end each arrive as a separate nullable
 * date and time, and for detecting conflicts between two such periods.
 */
using JaldaTra.Shared.Users;

namespace JaldaTra.Domain.Users.Validations;

public interface IValidityPeriodValidator
{
    /// <summary>
    /// Checks the period in the given time zone; changedProperty names which of the four inputs was
    /// just edited, or is null.
    /// </summary>
    ValidityPeriodValidationResult Validate(
        DateTime? startDate,
        DateTime? startTime,
        DateTime? endDate,
        DateTime? endTime,
        TimeZoneInfo timeZone,
        ValidityPeriodChangedProperty? changedProperty);

    /// <summary>
    /// Overload that takes the current moment directly instead of a time zone.
    /// </summary>
    ValidityPeriodValidationResult Validate(
        DateTime? startDate,
        DateTime? startTime,
        DateTime? endDate,
        DateTime? endTime,
        DateTime currentDateTime);

    /// <summary>
    /// Reports whether two periods, each given as four nullable parts, conflict.
    /// </summary>
    bool IsConflictingPeriods(DateTime? period1StartDate,
        DateTime? period1StartTime,
        DateTime? period1EndDate,
        DateTime? period1EndTime,
        DateTime? period2StartDate,
        DateTime? period2StartTime,
        DateTime? period2EndDate,
        DateTime? period2EndTime);
}
