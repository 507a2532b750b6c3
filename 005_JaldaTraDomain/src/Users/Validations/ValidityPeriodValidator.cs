using JaldaTra.Shared.Users;

namespace JaldaTra.Domain.Users.Validations;

/// <summary>
/// Checks a validity period, given as separate date and time parts, against the current moment and
/// against itself (end before start), and checks two periods for overlap.
/// </summary>
public class ValidityPeriodValidator : IValidityPeriodValidator
{
    /// <summary>
    /// The date part of <paramref name="date"/> with the time of day of <paramref name="time"/>;
    /// midnight when there is no time, null when there is no date.
    /// </summary>
    public static DateTime? ConstructValidationDate(DateTime? date, DateTime? time)
    {
        if (date is null)
        {
            return null;
        }

        return time is null ? date.Value.Date : date.Value.Date + time.Value.TimeOfDay;
    }

    /// <summary>
    /// The start and end that are checked: a period without a start date starts at the current moment.
    /// </summary>
    public static (DateTime? From, DateTime? To) ConstructActualValidationDateTime(
        DateTime? startDate,
        DateTime? startTime,
        DateTime? endDate,
        DateTime? endTime,
        DateTime currentDateTime)
    {
        return (ConstructValidationDate(startDate, startTime) ?? currentDateTime, ConstructValidationDate(endDate, endTime));
    }

    /// <summary>
    /// Two lists hold the same periods when, taken in order of their start, each start and end match.
    /// </summary>
    public static bool AreValidityPeriodsEqual(IReadOnlyList<IValidityPeriodData> first, IReadOnlyList<IValidityPeriodData> second)
    {
        if (first.Count != second.Count)
        {
            return false;
        }

        var firstPeriods = first.Select(ToPeriod).OrderBy(p => p.From).ToList();
        var secondPeriods = second.Select(ToPeriod).OrderBy(p => p.From).ToList();
        return firstPeriods.SequenceEqual(secondPeriods);

        static (DateTime? From, DateTime? To) ToPeriod(IValidityPeriodData period) =>
            (ConstructValidationDate(period.ValidFromDate, period.ValidFromTime),
                ConstructValidationDate(period.ValidToDate, period.ValidToTime));
    }

    /// <summary>
    /// The current moment is taken in <paramref name="timeZone"/>. Only the edited part is checked for
    /// lying in the past (PastDate or PastTime, whichever end it belongs to); both ends are always
    /// checked against each other.
    /// </summary>
    public ValidityPeriodValidationResult Validate(
        DateTime? startDate,
        DateTime? startTime,
        DateTime? endDate,
        DateTime? endTime,
        TimeZoneInfo timeZone,
        ValidityPeriodChangedProperty? changedProperty)
    {
        var now = TimeZoneInfo.ConvertTime(DateTime.UtcNow, timeZone);
        var start = ConstructValidationDate(startDate, startTime);
        var end = ConstructValidationDate(endDate, endTime);

        return changedProperty switch
        {
            ValidityPeriodChangedProperty.StartDate when start?.Date < now.Date => ValidityPeriodValidationResult.PastDate,
            ValidityPeriodChangedProperty.StartTime when start < now => ValidityPeriodValidationResult.PastTime,
            ValidityPeriodChangedProperty.EndDate when end?.Date < now.Date => ValidityPeriodValidationResult.PastDate,
            ValidityPeriodChangedProperty.EndTime when end < now => ValidityPeriodValidationResult.PastTime,
            _ => ValidateOrder(start, end)
        };
    }

    /// <summary>
    /// Checks the start, then the end, against <paramref name="currentDateTime"/>, then the end
    /// against the start.
    /// </summary>
    public ValidityPeriodValidationResult Validate(
        DateTime? startDate,
        DateTime? startTime,
        DateTime? endDate,
        DateTime? endTime,
        DateTime currentDateTime)
    {
        var start = ConstructValidationDate(startDate, startTime);
        var end = ConstructValidationDate(endDate, endTime);

        if (start is not null && start.Value.Date < currentDateTime.Date)
        {
            return ValidityPeriodValidationResult.PastDate;
        }

        if (start is not null && start.Value < currentDateTime)
        {
            return ValidityPeriodValidationResult.PastTime;
        }

        if (end is not null && end.Value.Date < currentDateTime.Date)
        {
            return ValidityPeriodValidationResult.PastEndDate;
        }

        if (end is not null && end.Value < currentDateTime)
        {
            return ValidityPeriodValidationResult.PastEndTime;
        }

        return ValidateOrder(start, end);
    }

    /// <summary>
    /// A missing start or end is open, so an open period conflicts with every period on that side.
    /// Periods that only touch (one ends when the other starts) do not conflict.
    /// </summary>
    public bool IsConflictingPeriods(DateTime? period1StartDate,
        DateTime? period1StartTime,
        DateTime? period1EndDate,
        DateTime? period1EndTime,
        DateTime? period2StartDate,
        DateTime? period2StartTime,
        DateTime? period2EndDate,
        DateTime? period2EndTime)
    {
        var start1 = ConstructValidationDate(period1StartDate, period1StartTime) ?? DateTime.MinValue;
        var end1 = ConstructValidationDate(period1EndDate, period1EndTime) ?? DateTime.MaxValue;
        var start2 = ConstructValidationDate(period2StartDate, period2StartTime) ?? DateTime.MinValue;
        var end2 = ConstructValidationDate(period2EndDate, period2EndTime) ?? DateTime.MaxValue;
        return start1 < end2 && start2 < end1;
    }

    private static ValidityPeriodValidationResult ValidateOrder(DateTime? start, DateTime? end)
    {
        if (start is null && end is null)
        {
            return ValidityPeriodValidationResult.None;
        }

        if (start is not null && end is not null && end.Value.Date < start.Value.Date)
        {
            return ValidityPeriodValidationResult.OverlappingDates;
        }

        if (start is not null && end is not null && end.Value <= start.Value)
        {
            return ValidityPeriodValidationResult.OverlappingTimes;
        }

        return ValidityPeriodValidationResult.Ok;
    }
}
