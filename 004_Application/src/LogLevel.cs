/// <summary>
/// The level of a progress report of a programming run. Written for IClientEvents, which uses it
/// but did not declare it.
/// </summary>
public enum LogLevel
{
    Information,
    Warning,
    Error
}
