/*
 * Carries one lock as shown within a lock group: its id, placement code, use flag, name, type,
 * access types, premise and its link status to the group.
 */
using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks.Get;

public class LockGroupLockDto
{
    public Guid Id { get; set; }
    public string PlacementCode { get; set; } = default!;
    public bool InUse { get; set; }
    public string Name { get; set; } = default!;
    public LockType Type { get; set; }

    public List<AccessType> AccessTypes { get; set; } = new List<AccessType>();

    public PremiseDto Premise { get; set; } = default!;
    public LockGroupLinkStatus GroupStatus { get; set; } = default!;

}
