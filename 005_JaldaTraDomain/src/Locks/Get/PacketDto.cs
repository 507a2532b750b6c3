/*
 * Holds a packet's data as one string, with a Guid version id, work type and block list value.
 */
using JaldaTra.Domain.Locks.Create;
using JaldaTra.Domain.Locks.Update;
using System;

namespace JaldaTra.Domain.Locks.Get
{
    public class PacketDto
    {
        public Guid VersionId { get; set; }
        public string PacketData { get; set; }
        public JaldaTra.Shared.Locks.WorkType WorkType { get; set; }
        public int BlockListValue { get; set; }
    }
}
