/*
 * Carries a single time zone identifier string, with no validation here.
 */
namespace JaldaTra.Domain.TimeZones.Get
{
    public class GetDefaultTimeZoneDto
    {
        public string TimeZoneId { get; set; }
    }
}
