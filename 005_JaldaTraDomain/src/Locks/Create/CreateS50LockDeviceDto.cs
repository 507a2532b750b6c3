namespace JaldaTra.Domain.Locks.Create;

/// <summary>
/// Embedded device block for S50 lock creation.
/// </summary>
public class CreateS50LockDeviceDto(
    string cylinderExtension,
    string serialNumber,
    string timeZoneId,
    Guid? blocklistId,
    string cylinder)
{
    /// <summary>Optional blocklist identifier.</summary>
    public Guid? BlocklistId { get;  init; } = blocklistId;

    /// <summary>Cylinder number for lock installation.</summary>
    public string Cylinder { get;  init; } = cylinder;

    /// <summary>Cylinder extension for lock installation.</summary>
    public string CylinderExtension { get;  init; } = cylinderExtension;

    /// <summary>Device serial number.</summary>
    public string SerialNumber { get; init; } = serialNumber;

    /// <summary>Time zone ID of the device.</summary>
    public string TimeZoneId { get; init; } = timeZoneId;
}
