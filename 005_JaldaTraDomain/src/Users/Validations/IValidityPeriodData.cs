/*
 * Read-only validity period data: the start and the end are each split into separate optional date
 * and time values, plus an optional time zone id.
 */
namespace JaldaTra.Domain.Users.Validations;

public interface IValidityPeriodData
{
    DateTime? ValidFromDate { get; }
    DateTime? ValidFromTime { get; }
    DateTime? ValidToDate { get; }
    DateTime? ValidToTime { get; }
    string? SelectedTimeZoneId { get; }
}
