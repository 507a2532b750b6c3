/*
 * Adds a commissioning time-limit packet string to the inherited key hard-packet query response.
 */
namespace JaldaTra.Domain.Keys.Update;

public class CommissionPacketQueryResponseDto :
    KeyHardPacketInformationQueryResponseDto
{
    public string CommissioningTimeLimitPacket { get; set; } = null!;
}
