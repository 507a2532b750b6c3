using JaldaTra.Shared.Keys;

namespace JaldaTra.Domain.AuditLogs.Get;

/// <summary>
///     Key dto.
/// </summary>
public sealed class EntryLogKeyDto
{
    /// <summary>
    ///     Id of User
    /// </summary>
    public Guid UserId { get; set; }

    /// <summary>
    ///     E-Mail of User
    /// </summary>
    public string Email { get; set; }

    /// <summary>
    ///     First Name of User
    /// </summary>
    public string FirstName { get; set; }

    /// <summary>
    ///     Counter of the key
    /// </summary>
    public int Counter { get; set; }

    /// <summary>
    ///     Key ID
    /// </summary>
    public Guid KeyId { get; set; }

    /// <summary>
    ///     KeyPacketValue
    /// </summary>
    public int KeyPacketValue { get; set; }

    /// <summary>
    ///     Key Type
    /// </summary>
    public KeyType KeyType { get; set; }

    /// <summary>
    ///     The name or short identification that helps the user understand the key
    /// </summary>
    public string Label { get; set; }

    /// <summary>
    ///     Last Name of User
    /// </summary>
    public string LastName { get; set; }
}
