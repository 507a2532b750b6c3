/*
 * Lists a key's packets as strings, tagged with the key id and logical key id.
 */
using System;
using System.Collections.Generic;

namespace JaldaTra.Domain.Keys.Get
{
    public class KeyPacketQueryResponseDto
    {
        public Guid KeyId { get; set; }
        public Guid LogicalKeyId { get; set; }
        public List<string> KeyPackets { get; set; }
    }
}
