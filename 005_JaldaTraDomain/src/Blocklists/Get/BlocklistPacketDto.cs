/*
 * Carries one version of a blocklist's packet: blocklist id, version number, packet value, and
 * full and incremental packet strings.
 */
namespace JaldaTra.Domain.Blocklists.Get
{
    public class BlocklistPacketDto
    {
        public Guid BlocklistId { get; set; }

        public int PacketValue { get; set; }

        public int Version { get; set; }

        public string FullPacket { get; set; }

        public string IncrementPacket { get; set; }

        /// <summary>
        /// These audit fields are nullable, so they can be left unset.
        /// </summary>
        public DateTime? CreatedAt { get; set; }

        public Guid? CreatedBy { get; set; }

        public DateTime? ModifiedAt { get; set; }

        public Guid? ModifiedBy { get; set; }
    }
}
