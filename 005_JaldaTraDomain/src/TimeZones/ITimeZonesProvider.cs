using JaldaTra.Domain.TimeZones.Get;
using JaldaTra.Domain.TimeZones.Put;

namespace JaldaTra.Domain.TimeZones;

public interface ITimeZonesProvider
{
    /// <summary>
    /// Only these two members carry the Async suffix; every member returns a Task regardless.
    /// </summary>
    Task<GetDefaultTimeZoneDto> GetDefaultTimeZoneAsync();
    Task PutDefaultTimeZoneAsync(PutDefaultTimeZoneDto putDefaultTimeZoneDto);
    /// <summary>
    /// Keyed by the same string time-zone id form used by locks and premises.
    /// </summary>
    Task<GetTimeZoneDstPacketResponseDto> GetTimeZoneDstPacket(string timeZoneId);
    
    /// <summary>
    /// This time packet consists of current time, date and timeZone.
    /// </summary>
    Task<GetTimePacketDto> GetTimePacket();
}
