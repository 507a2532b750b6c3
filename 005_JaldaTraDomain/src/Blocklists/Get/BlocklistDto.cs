/*
 * Holds a blocklist's identity, name, current version and audit data: who created and last
 * modified it, and when.
 */
namespace JaldaTra.Domain.Blocklists.Get
{
    public class BlocklistDto
    {
        public DateTime CreatedAt { get; set; }

        public Guid CreatedBy { get; set; }

        public CurrentVersionDto CurrentVersion { get; set; }

        public Guid Id { get; set; }

        public DateTime ModifiedAt { get; set; }

        public Guid ModifiedBy { get; set; }

        public string Name { get; set; }
    }
}
