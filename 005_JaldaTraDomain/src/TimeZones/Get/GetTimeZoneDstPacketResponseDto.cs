/*
 * Returns a DST packet string with its time zone ID and version.
 */
using System;

namespace JaldaTra.Domain.TimeZones.Get;
public class GetTimeZoneDstPacketResponseDto
{
    public string Packet { get; set; }
    public string TimeZoneId  { get; set; }
    public int Version { get; set; }
}
