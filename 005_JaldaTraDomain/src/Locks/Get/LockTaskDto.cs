/*
 * Carries the type of a lock task, kept in a backing field.
 */
using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks.Get;

public class LockTaskDto
{
    private LockTaskType info;

    public LockTaskType Type
    {
        get => info;
        set
        {
            info = value;
        }
    }
}
