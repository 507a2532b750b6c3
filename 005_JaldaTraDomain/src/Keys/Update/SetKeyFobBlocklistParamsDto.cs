/*
 * Request parameters naming, by Guid, the blocklist to set on a key fob.
 */
using System;

namespace JaldaTra.Domain.Keys.Update
{
    public class SetKeyFobBlocklistParamsDto
    {
        private Guid _blocklistId;

        public Guid BlocklistId { get => _blocklistId; set => _blocklistId = value; }
    }
}
