/*
 * Returns the zone IDs of NodaTime's bundled tz database, built into a new list on each call.
 */
using NodaTime;
using System.Collections.Generic;
using System.Linq;

public static class TimeZoneCatalog
{
    public static List<string> GetTimeZoneIds()
    {
        return DateTimeZoneProviders.Tzdb.Ids.ToList();
    }
}
