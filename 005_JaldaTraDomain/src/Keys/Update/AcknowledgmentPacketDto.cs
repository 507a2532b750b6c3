/*
 * Holds one acknowledgment packet string, declared non-null but unset until assigned.
 */
namespace JaldaTra.Domain.Keys.Update;

public class AcknowledgmentPacketDto
{
    public string AckPacket { get; set; } = null!;
}
