namespace JaldaTra.Domain.AuditLogs.Get;

/// <summary>
///     Lock dto.
/// </summary>
public sealed class EntryLogLockDto
{
    /// <summary>
    ///     Serial number of lock
    /// </summary>
    public int LockSerialNumber { get; set; }

    /// <summary>
    ///     Counter of the lock
    /// </summary>
    public int Counter { get; set; }

    /// <summary>
    ///     Lock ID
    /// </summary>
    public Guid LockId { get; set; }

    /// <summary>
    ///     Cylinder
    /// </summary>
    public string Cylinder { get; set; }
}
