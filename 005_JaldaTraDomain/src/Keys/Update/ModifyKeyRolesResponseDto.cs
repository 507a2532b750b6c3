/*
 * Response holding one Guid, the logical key id, after a key role change.
 */
using System;

namespace JaldaTra.Domain.Keys.Update
{
    public class ModifyKeyRolesResponseDto
    {
        private Guid _logicalKeyId;

        public Guid LogicalKeyId { get => _logicalKeyId; set => _logicalKeyId = value; }
    }
}
