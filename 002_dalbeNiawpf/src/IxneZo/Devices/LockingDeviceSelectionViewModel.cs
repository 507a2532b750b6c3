/*
 * Holds one selectable entry, a name and a DeviceBrowserView, with toolkit-generated observable
 * properties.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using dalbeNia.wpf.Common;

namespace dalbeNia.wpf.IxneZo.Devices;

public partial class LockingDeviceSelectionViewModel : ObservableValidatorBase
{
    public LockingDeviceSelectionViewModel(string name, DeviceBrowserView type)
    {
        Name = name;
        Type = type;
        // Computed once, e.g. "All locks" gives "All_locks"; later Name changes leave it
        // unchanged.
        _automationId = Name.Replace(" ", "_");
    }

    private readonly string _automationId;

    public string AutomationId => _automationId;

    [ObservableProperty] private string _name;

    [ObservableProperty] private DeviceBrowserView _type;
}
