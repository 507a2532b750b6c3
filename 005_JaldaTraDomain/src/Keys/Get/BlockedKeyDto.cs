/*
 * Holds data about a blocked key and its user, with no behaviour.
 */
using JaldaTra.Shared.Keys;

namespace JaldaTra.Domain.Keys.Get;

public class BlockedKeyDto
{
    public Guid UserId { get; set; }
    public Guid KeyId { get; set; }
    /// <summary>
    /// Nullable, so a key may have no block date.
    /// </summary>
    public DateTime? BlockedDate { get; set; }
    public KeyType KeyType { get; set; }
    public string Label { get; set; } = null!;
    public string SerialNumber { get; set; } = null!;
}
