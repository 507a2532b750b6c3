namespace JaldaTra.Application.Programming;

/// <summary>
/// Where the time packet that a lock or key should have received was lost: in the programming
/// service, on the lock, on the programming key, or on the server. The main view shows one notice
/// for each.
/// </summary>
public enum TimePacketFailureCode
{
    ProgrammingServiceError,
    LockProgrammingError,
    ProgrammingKeyError,
    ServerError
}
