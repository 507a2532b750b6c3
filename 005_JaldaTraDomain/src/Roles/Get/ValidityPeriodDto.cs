/*
 * Holds a validity window with optional start and end, plus an optional time zone identifier.
 */
namespace JaldaTra.Domain.Roles.Get;

public class ValidityPeriodDto
{
    public Guid Id { get; set; }
    public DateTime? ValidFrom { get; set; }
    public DateTime? ValidTo { get; set; }

    public string? TimeZoneId { get; set; }
}
