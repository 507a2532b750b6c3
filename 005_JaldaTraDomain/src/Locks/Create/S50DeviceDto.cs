/*
 * Holds one S50 device record as plain settable properties: audit fields, version numbers, time
 * zone and an optional list of lock versions, with no logic of its own.
 */
using System;
using System.Collections.Generic;

namespace JaldaTra.Domain.Locks.Create;

public class S50DeviceDto
{
    public Guid? BlocklistId { get; set; }

    public DateTime CreatedAt { get; set; }

    public Guid CreatedBy { get; set; }

    public string? Cylinder { get; set; }

    public string? CylinderExtension { get; set; }

    public int HardwareVersion { get; set; }

    public Guid Id { get; set; }

    public DateTime ModifiedAt { get; set; }

    public Guid ModifiedBy { get; set; }

    public int ProgrammedBlocklistVersion { get; set; }

    public int ProgrammedDstVersion { get; set; }

    /// <summary>
    /// Non-nullable, but null! leaves it null until assigned, without a compiler warning;
    /// TimeZoneId works the same way.
    /// </summary>
    public string SerialNumber { get; set; } = null!;

    public int SoftwareVersion { get; set; }

    public string TimeZoneId { get; set; } = null!;

    /// <summary>
    /// Null is a separate state from an empty list.
    /// </summary>
    public List<S50LockVersionDto>? Versions { get; set; }
}
