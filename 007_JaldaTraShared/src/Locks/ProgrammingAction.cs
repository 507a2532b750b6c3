namespace JaldaTra.Shared.Locks;

/// <summary>
/// Programming actions where UtilizeCredential is 5, placed after Unknown at 4.
/// </summary>
public enum ProgrammingAction
{
    Prepare  = 0,
    Program  = 1,
    Transfer = 2,
    Clear    = 3,

    Unknown = 4,

    UtilizeCredential = 5
}
