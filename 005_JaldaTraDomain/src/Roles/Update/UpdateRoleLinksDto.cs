/*
 * Carries the Guids of the roles to link; the list starts null.
 */
using System;
using System.Collections.Generic;

namespace JaldaTra.Domain.Roles.Update;

public class UpdateRoleLinksDto
{
    public List<Guid> LinkedRoles { get; set; }
}
