namespace JaldaTra.Shared.ProgrammingKeys;

/// <summary>
/// Programming key states from Created through Programmed to Cleared, with Unknown at 5.
/// </summary>
public enum ProgrammingKeyState
{
    Created            = 0,
    ProgrammingStarted = 1,
    Programmed         = 2,
    ClearingStarted    = 3,
    Cleared            = 4,

    Unknown = 5
}
