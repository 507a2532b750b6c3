namespace JaldaTra.Shared.Keys;

public enum KeyProgrammingState
{
    Draft                  = 0,
    PacketsCreated         = 1,
    PacketsRetrieved       = 2,
    Programmed             = 3,
    ProgrammingStarted     = 4,
    ProgrammingFailed      = 5,
    PacketsCannotBeCreated = 6,
    ClearingStarted        = 7,
    ClearingFailed         = 8,
    ClearingSuccessful     = 9,
    New                    = 10,
    MemoryFull             = 11,

    Unknown = 12,

    // States of a fob that the user's key list shows (KeyFobItemContainerViewModel).
    DraftEmpty        = 13,
    DraftOta          = 14,
    Phased            = 15,
    OpenedByFirstTime = 16,

    // Record states under which the clear-key dialog lets a connected empty key be cleared (ClearKeyDialogViewModel).
    None                     = 17,
    Activated                = 18,
    ActivatedInvalidChecksum = 19,

    // States of a fob whose roles or programming the user's keys page is waiting on (EditUserKeysViewModel leaves its roles alone meanwhile).
    AddRolesInProgress      = 20,
    RemoveRolesInProgress   = 21,
    ProgrammingRequested    = 22,
    ReprogrammingRequested  = 23,
    ReprogrammingInProgress = 24
}
