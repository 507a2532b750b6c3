/*
 * Two device browser views, Locks (zero, the default) and OnlineDevices.
 */
namespace dalbeNia.wpf.IxneZo.Devices
{
    public enum DeviceBrowserView
    {
        Locks,
        OnlineDevices
    }
}
