namespace JaldaTra.Shared.Locks;

public enum LockQueryViewFilter
{
    Edit  = 0,
    Roles = 1,

    Unknown = 2
}
