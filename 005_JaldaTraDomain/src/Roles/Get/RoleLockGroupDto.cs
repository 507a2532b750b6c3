/*
 * Describes a lock group returned when reading a role, with access times held once for the whole
 * group.
 */
namespace JaldaTra.Domain.Roles.Get;

public class RoleLockGroupDto
{
    public required Guid LockGroupId { get; set; }
    public required string Name { get; set; }
    public required List<RoleLockGroupLockDto> Locks { get; set; } = [];
    public required List<AccessTimeDto> AccessTimes { get; set; } = [];
}
