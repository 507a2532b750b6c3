/*
 * Describes one lock inside a lock group; unlike RoleLockDto it has no access times of its own,
 * since those sit on the enclosing RoleLockGroupDto.
 */
using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Roles.Get;

public class RoleLockGroupLockDto
{
    public required List<AccessType> AccessTypesInLock { get; set; }
    public required List<AccessType> AccessTypesInRole { get; set; }
    public required Guid LockId { get; set; }
    public required string SerialNumber { get; set; }
    public required string PlacementCode { get; set; }
    public required Guid PremiseId { get; set; }
    public required string Name { get; set; }
}
