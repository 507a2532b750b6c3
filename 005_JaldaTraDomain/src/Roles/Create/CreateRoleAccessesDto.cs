/*
 * Carries the lock and lock-group entries for a role being created; both lists start empty rather
 * than null.
 */
using JaldaTra.Shared.Roles;
using System.ComponentModel.DataAnnotations;

namespace JaldaTra.Domain.Roles.Create;

public class CreateRoleAccessesDto
{
    public List<CreateRoleLockDto> Locks { get; set; } = [];
    public List<CreateRoleLockGroupDto> LockGroups { get; set; } = [];
}
