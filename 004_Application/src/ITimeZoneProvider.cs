/// <summary>
/// The time-zone operations of TimeZoneService, under which ServiceRegistry registers it and
/// PremiseQueries takes it. Written from TimeZoneService's public members, which the first commit
/// declared without the interface.
/// </summary>
public interface ITimeZoneProvider
{
    Task<string> GetCurrentTimeZoneName();

    bool IsTimeZoneSet();

    Task SetTimeZone(string timeZoneId);

    Task<string> GetDefaultTimeZoneName();

    TimeZoneInfo GetTimeZone(string nodaTimeZoneId);

    List<string> GetTimeZoneNames();

    bool IsInDaylightTime(DateTime? dateLocal, string timeZoneId);
}
