namespace JaldaTra.Domain.AuditLogs.Get;

/// <summary>
///     Relay dto.
/// </summary>
public class EntryLogRelayDto
{
    /// <summary>
    ///     Relay number
    /// </summary>
    public int Number { get; set; }

    /// <summary>
    ///     Relay ID
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    ///     Calendar
    /// </summary>
    public object Calendar { get; set; }
}
