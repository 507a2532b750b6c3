/*
 * Wraps a remote time-zone provider and NodaTime's TZDB data to read and store a default zone, map
 * TZDB ids to Windows zones, and compare a zone-local time with now. Writing the default zone
 * depends on the role check in IsTimeZoneSet.
 */
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.TimeZones;
using JaldaTra.Domain.TimeZones.Get;
using JaldaTra.Domain.TimeZones.Put;
using NodaTime;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

public class TimeZoneService : ITimeZoneProvider
{
    private readonly ITimeZonesProvider _timeZonesProvider;
    private readonly IPermissionChecker _permissionChecker;

    public TimeZoneService(ITimeZonesProvider timeZonesProvider, IPermissionChecker permissionChecker)
    {
        _timeZonesProvider = timeZonesProvider;
        _permissionChecker = permissionChecker;
    }

    public async Task<string> GetCurrentTimeZoneName()
    {
        // A REST failure or a cancellation yields null instead of propagating, so callers must
        // handle a null name.
        try
        {
            GetTimePacketDto timePacket = await _timeZonesProvider.GetTimePacket();
            return timePacket.Packet;
        }
        catch (IxneZoRestException)
        {
            return null;
        }
        catch (OperationCanceledException)
        {
            return null;
        }
    }

    public bool IsTimeZoneSet()
    {
        // True only when the caller holds the "ManagePremises" role; no zone setting is read.
        return _permissionChecker.HasRole("ManagePremises");
    }

    public async Task SetTimeZone(string timeZoneId)
    {
        // Without that role the call completes without sending anything and without any error.
        if (IsTimeZoneSet())
            await _timeZonesProvider.PutDefaultTimeZoneAsync(new PutDefaultTimeZoneDto() { TimeZoneId = timeZoneId });
    }

    public async Task<string> GetDefaultTimeZoneName()
    {
        GetDefaultTimeZoneDto result = await _timeZonesProvider.GetDefaultTimeZoneAsync();
        return result.TimeZoneId;
    }

    public TimeZoneInfo GetTimeZone(string nodaTimeZoneId)
    {
         // A TZDB id with no Windows mapping returns null, while a mapped id missing on this
         // machine makes FindSystemTimeZoneById throw.
         if (NodaTime.TimeZones.TzdbDateTimeZoneSource.Default.TzdbToWindowsIds.TryGetValue(nodaTimeZoneId, out string windowsTimeZoneId))
           return  TimeZoneInfo.FindSystemTimeZoneById(windowsTimeZoneId);

        return null;
    }

    public List<string> GetTimeZoneNames()
    {
        return NodaTime.DateTimeZoneProviders.Tzdb.Ids.ToList();
    }

    public bool IsInDaylightTime(DateTime? dateLocal, string timeZoneId)
    {
        if (dateLocal == null)
            return false;

        if (timeZoneId == null)
            return false;

        if (NodaTime.TimeZones.TzdbDateTimeZoneSource.Default.TzdbToWindowsIds.TryGetValue(timeZoneId, out string windowsTimeZoneId))
        {
            TimeZoneInfo zone = TimeZoneInfo.FindSystemTimeZoneById(windowsTimeZoneId);
            // An Unspecified kind lets ConvertTimeToUtc treat the value as wall time in the given
            // zone, since a Local or Utc kind with a different zone throws.
            DateTime fromLocal = DateTime.SpecifyKind(dateLocal.Value, DateTimeKind.Unspecified);
            DateTime fromUtc = TimeZoneInfo.ConvertTimeToUtc(fromLocal, zone);
            // For example, 09:00 in a zone at UTC+2 becomes 07:00 UTC and is compared with the
            // current UTC time.
            return fromUtc < DateTime.UtcNow;
        }

        // An unmapped id falls back to comparing against this machine's local clock.
        return dateLocal < DateTime.Now;
    }
}
