namespace JaldaTra.Shared.Locks;

public enum LockType
{
    None   = 0,
    S50    = 1,
    C50    = 2,
    Online = 3,
    Relay  = 4,
    Hybrid = 5,

    Unknown = 6
}
