/*
 * Pairs a hard packet string with its version timestamp string.
 */
namespace JaldaTra.Domain.Locks.Create;

public class ProgrammingPacketDto
{
    public string HardPacket { get; set; } = null!;
    public string VersionTimeStamp { get; set; } = null!;
}
