/*
 * Settable snapshot of a blocklist's current version: who created and last modified it and when,
 * its key count, state and version number.
 */
using JaldaTra.Shared.Blocklists;
using System;

namespace JaldaTra.Domain.Blocklists.Get
{
    public class CurrentVersionDto
    {
        public DateTime CreatedAt { get; set; }
        public Guid CreatedBy { get; set; }
        public int KeyCount { get; set; }
        public DateTime ModifiedAt { get; set; }
        public Guid ModifiedBy { get; set; }
        public BlocklistState State { get; set; }
        public int Version { get; set; }
    }
}
