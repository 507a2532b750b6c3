namespace dalbeNia.wpf.IxneZo.Users;

/// <summary>
/// The view models' time-zone helper. The zone conversion is 004's <c>TimeZoneHelper</c>: a zone
/// id it does not know reads the date as local time.
/// </summary>
public class TimeZoneHelper : ITimeZoneHelper
{
    public bool IsWithinOneHour(DateTime? date, string? timeZoneId)
    {
        var utc = global::TimeZoneHelper.ConvertToUtc(date, timeZoneId ?? string.Empty);
        return utc is not null && (utc.Value - DateTime.UtcNow).Duration() <= TimeSpan.FromHours(1);
    }
}
