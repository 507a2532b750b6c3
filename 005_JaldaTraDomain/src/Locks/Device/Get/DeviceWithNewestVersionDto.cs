/*
 * Describes a device by its identifiers, cylinder, placement code and type, nesting its premise
 * and one DeviceVersionDto as its newest version.
 */
using JaldaTra.Domain.Locks.Get;
using JaldaTra.Shared.Locks;
using System;

namespace JaldaTra.Domain.Locks.Device.Get;

public class DeviceWithNewestVersionDto
{
    /// <summary>
    /// Nullable, unlike Id, so a device can have no blocklist id set.
    /// </summary>
    public Guid? BlocklistId { get; set; }

    public string Cylinder { get; set; }

    public Guid Id { get; set; }

    public string Name { get; set; }

    public DeviceVersionDto NewestVersion { get; set; }

    public string SerialNumber { get; set; }

    public string PlacementCode { get; set; }

    public PremiseDto Premise { get; set; }

    public DeviceType Type { get; set; }
}
