/*
 * Carries a role's new accesses with their access time type and time list; all three are required,
 * so every object initializer must set them.
 */
using JaldaTra.Domain.Roles.Create;
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Shared.Roles;
using System.Collections.Generic;

namespace JaldaTra.Domain.Roles.Update;

public class ReplaceAccessesDto
{
    public required CreateRoleAccessesDto Accesses { get; set; }

    public required AccessTimeType AccessTimeType { get; set; }

    public required List<AccessTimeDto> AccessTimes { get; set; }
}
