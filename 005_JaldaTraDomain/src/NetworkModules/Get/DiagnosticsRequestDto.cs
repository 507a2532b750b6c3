/*
 * Carries a status change time and an active duration in minutes.
 */
namespace JaldaTra.Domain.NetworkModules.Get;
public class DiagnosticsRequestDto
{
    public DateTime StatusChangedAt { get; set; }
    public int ActiveDurationMinutes { get; set; }
}
