namespace JaldaTra.Application.Programming;

/// <summary>
/// The result of writing a blocklist or daylight-saving update to a lock or to the keys, as the
/// main view reports it.
/// </summary>
public enum BlocklistProgrammingState
{
    ProgrammingSucceeded,
    ProgrammingFailed
}
