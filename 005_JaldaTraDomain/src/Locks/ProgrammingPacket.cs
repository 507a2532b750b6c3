/*
 * Carries a lock's packet text, its id and a clearing flag.
 */
using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks;

public class ProgrammingPacket
{
    public bool IsClearing { get; set; }
    public Guid LLockId { get; set; }
    public string PacketData { get; set; } = string.Empty;
}
