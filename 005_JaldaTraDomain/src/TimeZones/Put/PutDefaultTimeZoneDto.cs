/*
 * Carries the time zone identifier string sent in a write request, unchecked.
 */
namespace JaldaTra.Domain.TimeZones.Put
{
    public class PutDefaultTimeZoneDto
    {
        public string TimeZoneId { get; set; }
    }
}
