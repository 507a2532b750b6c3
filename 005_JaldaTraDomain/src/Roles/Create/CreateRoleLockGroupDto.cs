/*
 * Describes a new role's access to one lock group: the group's id, its access times and lock
 * access-type entries.
 */
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Roles.Create;

public class CreateRoleLockGroupDto
{
	public required Guid LockGroupId { get; set; }
	public required List<AccessTimeDto> AccessTimes { get; set; } = [];
	public required List<CreateRoleLockGroupLockAccessTypeDto> LockAccessTypes { get; set; }
}
