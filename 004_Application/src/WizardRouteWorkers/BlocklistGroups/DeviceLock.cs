using JaldaTra.Shared.Locks;

namespace JaldaTra.Application.WizardRouteWorkers.BlocklistGroups
{
    /// <summary>
    /// A device (lock or network module) in a key-blocking group, matched by Id. Written for the
    /// first commit's callers, which use it but did not declare it.
    /// </summary>
    public class DeviceLock
    {
        public Guid Id { get; set; }

        public string Name { get; set; } = string.Empty;

        public LockDeviceType DeviceType { get; set; }

        public override bool Equals(object? obj) => obj is DeviceLock other && other.Id == Id;

        public override int GetHashCode() => Id.GetHashCode();
    }
}
