/*
 * Pairs a version id with that version's device status and work type.
 */
using JaldaTra.Shared.Locks;
using System;

namespace JaldaTra.Domain.Locks.Device.Get;

public class DeviceVersionDto
{
    public Guid Id { get; set; }

    public DeviceStatus State { get; set; }

    public WorkType WorkType { get; set; }
}
