/*
 * Holds lock entries and lock-group entries in two lists that start empty rather than null.
 */
namespace JaldaTra.Domain.Roles.Get;

public class RoleAccessesDto
{
    public List<RoleLockDto> Locks { get; set; } = [];
    public List<RoleLockGroupDto> LockGroups { get; set; } = [];
}
