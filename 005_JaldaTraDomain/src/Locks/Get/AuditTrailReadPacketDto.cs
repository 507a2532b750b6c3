/*
 * Holds one string packet in a freely settable property, without validation.
 */
namespace JaldaTra.Domain.Locks.Get;

public class AuditTrailReadPacketDto
{
    public string Packet { get; set; }
}
