/*
 * Data holder for a packet's contents; every property is required, so an object initializer must
 * set all seven, six of them strings.
 */
namespace JaldaTra.Domain.Locks.Get;

public class PacketContentDto {
    public required string AccessRights { get; set; }

    public required int LocalTimeOffset { get; set; }

    public required string LockOptions { get; set; }

    public required string Relays { get; set; }

    public required string TaskType { get; set; }

    public required string TimeProfiles { get; set; }

    public required string WinBlob { get; set; }
}
