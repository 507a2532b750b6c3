/*
 * Carries a time packet as a single string.
 */
namespace JaldaTra.Domain.TimeZones.Get;
public class GetTimePacketDto
{
    public string Packet { get; set; }

}
