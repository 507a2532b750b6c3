/*
 * Carries a key's number, serial number, two packet data versions and blocklist number as plain
 * settable values.
 */
namespace JaldaTra.Domain.Keys.Get;

public class K5KeyHardPacketDataQueryResponseDto
{
    public int KeyNumber { get; set; }
    /// <summary>
    /// The serial number is a long here, unlike the string serial number in BlockedKeyDto.
    /// </summary>
    public long SerialNumber { get; set; }
    public int DataVersionCommissioningPacket { get; set; }
    public int DataVersionHardPacket { get; set; }
    public int BlocklistNumber { get; set; }
}
