/*
 * Key programming actions from None to Unblock, numbered 0 to 6, with Unknown at 7.
 */
namespace JaldaTra.Shared.Keys;

public enum KeyProgramActionType
{
    None        = 0,
    SaveDraft   = 1,
    Program     = 2,
    ProgramOta  = 3,
    KeepCurrent = 4,
    Clear       = 5,
    Unblock     = 6,

    Unknown = 7
}
