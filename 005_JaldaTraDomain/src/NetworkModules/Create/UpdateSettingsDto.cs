/*
 * Holds settable automatic update options. Times are whole seconds, with the start counted from
 * midnight, and no range is enforced.
 */
namespace JaldaTra.Domain.NetworkModules.Create;

public class UpdateSettingsDto(bool automaticUpdateInUse, int updateTimeFromMidnightInSeconds, int updateWindowLengthInSeconds)
{
    public bool AutomaticUpdateInUse { get; set; } = automaticUpdateInUse;
    public int UpdateTimeFromMidnightInSeconds { get; set; } = updateTimeFromMidnightInSeconds;
    public int UpdateWindowLengthInSeconds { get; set; } = updateWindowLengthInSeconds;
}
