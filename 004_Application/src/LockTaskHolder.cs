/// <summary>
/// Holds a lock-related task type.
/// </summary>
public class LockTaskHolder
{
    private JaldaTra.Shared.Locks.LockTaskType _task;

    public LockTaskHolder(JaldaTra.Shared.Locks.LockTaskType task)
    {
        _task = task;
    }

    /// <summary>
    /// The setter lets the held task type change after construction.
    /// </summary>
    public JaldaTra.Shared.Locks.LockTaskType TaskType
    {
        get => _task;
        set => _task = value;
    }
}
