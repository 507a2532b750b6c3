/*
 * Carries the user id and role ids for creating a key; both properties stay settable after
 * construction.
 */
using System;
using System.Collections.Generic;

namespace JaldaTra.Domain.Keys.Create
{
    public class CreateKeyDto
    {
        public CreateKeyDto(Guid userId, IEnumerable<Guid> roles)
        {
            UserId = userId;
            Roles = roles;
        }

        public IEnumerable<Guid> Roles { get; set; }
        public Guid UserId { get; set; }
    }
}
