/*
 * Holds an optional blocklist group id and the devices chosen for it; the device list starts
 * empty.
 */
using dalbeNia.wpf.IxneZo.Common.Controls.LockListSelector;

namespace dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;

public class AssignSelectedDevicesToBlocklistGroup
{
    public Guid? BlocklistGroupId { get; set; }
    public List<SelectableLockViewModel> SelectedDevices { get; set; } = [];
}
