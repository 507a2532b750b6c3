/*
 * Event data that identifies a device, a blocklist group and a premise by id.
 */
namespace dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;

public class BlocklistGroupDeviceSelectedEventArgs : EventArgs
{
    public Guid DeviceId { get; set; }
    public Guid BlockListGroupId { get; set; }
    public Guid PremiseId { get; set; }
}
