/*
 * One enum value per disconnect case that can trigger a programming retry.
 */
namespace JaldaTra.Application.Programming;

/// <summary>
/// Members take implicit values 0 to 10 in declaration order, so inserting or reordering members
/// changes their stored numbers.
/// </summary>
public enum ProgrammingRetryReason
{
    FirstEmptyProgrammingKeyDisconnected,
    ProgrammingKeyDisconnected,
    EmptySlaveProgrammingKeyDisconnected,
    SlaveProgrammingKeyDisconnected,
    MasterProgrammingKeyDisconnectedDuringProgramming,
    LockDisconnected,
    EmptyLockDisconnected,
    EmptyK5KeyDisconnected,
    K5KeyDisconnected,
    EmptyKeyFobDisconnected,
    KeyFobDisconnected
}
