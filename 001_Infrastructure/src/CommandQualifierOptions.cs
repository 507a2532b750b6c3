/// <summary>
/// The high digit RequestKeyBuilder puts before a one-digit command; Broadcast is 0.
/// </summary>
public enum CommandQualifierOptions
{
    Broadcast = 0
}
