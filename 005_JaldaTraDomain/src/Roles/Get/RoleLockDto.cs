/*
 * Describes one lock returned when reading a role: its identity, serial number, placement,
 * premise, access times and access types.
 */
using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Roles.Get;

public class RoleLockDto
{
    public required List<AccessTimeDto> AccessTimes { get; set; } = [];
    /// <summary>
    /// The lock's access types and the role's access types are kept in separate lists.
    /// </summary>
    public required List<AccessType> AccessTypesInLock { get; set; } = [];
    public required List<AccessType> AccessTypesInRole { get; set; } = [];
    public required Guid LockId { get; set; }
    public required string SerialNumber { get; set; }
    public required string PlacementCode { get; set; }
    public required Guid PremiseId { get; set; }
    public required string Name { get; set; }
}
