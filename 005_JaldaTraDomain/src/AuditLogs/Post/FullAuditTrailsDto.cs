/*
 * Settable pair of strings, a lock serial number and a packet, with no checks on either.
 */
using JaldaTra.Shared.AuditLogs;

namespace JaldaTra.Domain.AuditLogs.Post
{
    public class FullAuditTrailsDto
    {
        public string LockSerialNumber { get; set; }

        public string Packet { get; set; }
    }
}
