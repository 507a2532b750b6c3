/*
 * Links a user to a role; ValidityPeriods starts null until it is assigned.
 */
using System;
using System.Collections.Generic;

namespace JaldaTra.Domain.Roles.Get;

public class UserRoleDto
{
    public Guid RoleId { get; set; }
    public Guid UserId { get; set; }
    public List<ValidityPeriodDto> ValidityPeriods { get; set; } = null!;
}
