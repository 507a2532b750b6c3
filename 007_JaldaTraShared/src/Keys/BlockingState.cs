/*
 * Blocking states, with a requested step before each settled state. Unknown is 4.
 */
namespace JaldaTra.Shared.Keys;

public enum BlockingState
{
    Unblocked           = 0,
    BlockingRequested   = 1,
    Blocked             = 2,
    UnblockingRequested = 3,

    Unknown = 4
}
