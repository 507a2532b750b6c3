/*
 * Wraps a single WorkType value in a settable property, nothing else.
 */
using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks.LogicalLock;

public class SetLockToPlannedStateDto
{
    public WorkType WorkType { get; set; }
}
