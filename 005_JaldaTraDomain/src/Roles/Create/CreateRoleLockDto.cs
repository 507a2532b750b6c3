/*
 * Describes a new role's access to one lock: the lock's id, its access types and access times.
 */
using JaldaTra.Domain.Roles.Get;
using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Roles.Create;

public class CreateRoleLockDto
{
	public required Guid LockId { get; set; }
	public required IEnumerable<AccessTimeDto> AccessTimes { get; set; } = [];
	public required List<AccessType> AccessTypes { get; set; }
}
