/*
 * Pairs a key identifier and a logical key identifier with the key's packet text.
 */
namespace JaldaTra.Domain.Keys.Get;

public class K5KeyPacketQueryResponseDto
{
    public Guid KeyId { get; set; }
    public Guid LogicalKeyId { get; set; }
    /// <summary>
    /// Starts null; `null!` only silences nullable warnings, so callers must assign it.
    /// </summary>
    public string KeyPacket { get; set; } = null!;
}
