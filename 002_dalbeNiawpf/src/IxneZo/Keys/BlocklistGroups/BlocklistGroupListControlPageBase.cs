/*
 * Abstract base for list-control wizard pages that sets the page description to the no-devices
 * text when constructed.
 */
using dalbeNia.wpf.Controls.Wizard.ListControl;
using dalbeNia.wpf.IxneZo.Devices;

namespace dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;

public abstract class BlocklistGroupListControlPageBase : ListControlPageViewModelBase
{
    protected BlocklistGroupListControlPageBase()
    {
        Description = DevicesStrings.NoDevices;
    }
}
