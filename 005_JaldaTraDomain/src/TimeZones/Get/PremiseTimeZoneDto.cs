/*
 * Carries a premise's time zone identifier as a string.
 */
namespace JaldaTra.Domain.TimeZones.Get;
public class PremiseTimeZoneDto
{
    public string TimeZoneId { get; set; }

}
