/*
 * Pairs a serial number string with a DeviceStatus value, both freely settable.
 */
using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks.LogicalLock;

public class SetLockStateDto
{
    public string SerialNumber { get; set; }
    public DeviceStatus State { get; set; }
}
