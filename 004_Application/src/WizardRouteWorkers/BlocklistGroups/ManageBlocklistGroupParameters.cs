namespace JaldaTra.Application.WizardRouteWorkers.BlocklistGroups
{
    /// <summary>
    /// Parameters for managing Blocklist Groups in the assistant wizard.
    /// </summary>
    public class ManageBlocklistGroupParameters
    {
        /// <summary>
        /// Collection of unassigned device locks.
        /// </summary>
        public ICollection<DeviceLock> UnassignedDevices { get; set; }

        /// <summary>
        /// Collection of all blocklist groups.
        /// </summary>
        public ICollection<LockGroup> BlocklistGroups { get; set; }
    }
}
