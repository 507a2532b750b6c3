namespace dalbeNia.wpf.IxneZo.Devices
{
    /// <summary>
    /// Available page states for the device management page.
    /// </summary>
    public enum ManageDevicesPageState
    {
        /// <summary>
        /// The page is currently displaying the premise selection.
        /// </summary>
        PremiseSelection = 0,

        /// <summary>
        /// The page is currently displaying the device management.
        /// </summary>
        DeviceManagement = 1,
    }
}
