namespace dalbeNia.wpf.IxneZo.Users;

/// <summary>
/// Time-zone checks of the user wizards' validity periods.
/// </summary>
public interface ITimeZoneHelper
{
    /// <summary>
    /// Whether the wall-clock moment <paramref name="date"/>, read in the IANA zone
    /// <paramref name="timeZoneId"/>, lies within one hour of the current moment. A null date is not.
    /// </summary>
    bool IsWithinOneHour(DateTime? date, string? timeZoneId);
}
