/*
 * Converts nullable timestamps between UTC and a client's time zone, which is given as an IANA id.
 * The id is mapped to a Windows zone through NodaTime's TZDB table before TimeZoneInfo is used.
 * When the id is empty or has no mapping, both conversions fall back to the server's local zone,
 * while FindTimeZone throws for an unmapped id. Only results converted from UTC are rounded to the
 * minute.
 */
using NodaTime;
using NodaTime.TimeZones;

public static class TimeZoneHelper
{
    public static DateTime? ConvertFromUtc(DateTime? date, string timeZoneIanaId)
    {
        TimeZoneInfo clientTimeZone = null;

        if (!string.IsNullOrEmpty(timeZoneIanaId))
        {
            if (NodaTime.TimeZones.TzdbDateTimeZoneSource.Default.TzdbToWindowsIds.TryGetValue(timeZoneIanaId, out var windowsZoneId))
            {
                clientTimeZone = TimeZoneInfo.FindSystemTimeZoneById(windowsZoneId);
            }
        }

        DateTime? finaltime;
        if (clientTimeZone != null)
        {
            if (date.HasValue)
            {
                date = TimeZoneInfo.ConvertTimeFromUtc(date.Value, clientTimeZone);
            }
            finaltime = date;
        }
        else
        {
            // With no client zone resolved, including for an unrecognised id, the server's local
            // zone is used.
            finaltime = date.HasValue ? date.Value.ToLocalTime() : null;
        }
        return RoundToNearestMinute(finaltime);
    }

    public static DateTime? ConvertToUtc(DateTime? date, string timeZoneIanaId)
    {
        TimeZoneInfo clientTimeZone = null;
        if (!string.IsNullOrEmpty(timeZoneIanaId))
        {
            if (NodaTime.TimeZones.TzdbDateTimeZoneSource.Default.TzdbToWindowsIds.TryGetValue(timeZoneIanaId, out var windowsZoneId))
            {
                clientTimeZone = TimeZoneInfo.FindSystemTimeZoneById(windowsZoneId);
            }
        }

        if (clientTimeZone == null)
        {
            if (date.HasValue)
            {
                return date.Value.ToUniversalTime();
            }
            return null;
        }

        if (date.HasValue)
        {
            // ConvertTimeToUtc rejects a Local-kind value paired with another zone, so the kind is
            // cleared and the wall-clock time is read as the client zone's.
            var convert = DateTime.SpecifyKind(date.Value, DateTimeKind.Unspecified);
            date = TimeZoneInfo.ConvertTimeToUtc(convert, clientTimeZone);
        }
        return date;
    }

    public static TimeZoneInfo FindTimeZone(string timeZoneId)
    {
        if (timeZoneId != null && !string.IsNullOrEmpty(timeZoneId))
        {
            if (!NodaTime.TimeZones.TzdbDateTimeZoneSource.Default.TzdbToWindowsIds.TryGetValue(timeZoneId, out var windowsZoneId))
            {
                throw new ArgumentException("Invalid time zone id: " + timeZoneId);
            }

            var t = TimeZoneInfo.FindSystemTimeZoneById(windowsZoneId);
            if (t == null)
            {
                throw new ArgumentException("Time zone not found: " + windowsZoneId);
            }
            return t;
        }
        else
        {
            // A null or empty id yields the server's local zone rather than an error.
            return TimeZoneInfo.Local;
        }
    }

    private static DateTime? RoundToNearestMinute(DateTime? date)
    {
        if (!date.HasValue)
        {
            return null;
        }

        var value = date.Value;
        if (value.Second == 0 && value.Millisecond == 0)
        {
            return value;
        }

        var truncated = new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, 0, 0, value.Kind);
        // Seconds of 30 or more round up, so 10:14:30.2 becomes 10:15:00 and 10:14:29.9 becomes
        // 10:14:00; the Kind is kept.
        return value.Second >= 30 ? truncated.AddMinutes(1) : truncated;
    }
}
