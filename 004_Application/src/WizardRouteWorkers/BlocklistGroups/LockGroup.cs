namespace JaldaTra.Application.WizardRouteWorkers.BlocklistGroups
{
    /// <summary>
    /// A key-blocking group as the blocklist-group wizard hands it on. Groups are matched across
    /// the previous and current settings by Id. Written for the first commit's callers
    /// (ManageBlocklistGroupParameters, ManageBlocklistGroupsWorkflow), which use it but did not
    /// declare it.
    /// </summary>
    public class LockGroup
    {
        public Guid Id { get; set; }

        public string Name { get; set; } = string.Empty;

        public List<DeviceLock> Members { get; set; } = new List<DeviceLock>();

        public override bool Equals(object? obj) => obj is LockGroup other && other.Id == Id;

        public override int GetHashCode() => Id.GetHashCode();
    }
}
