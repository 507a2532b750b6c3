public partial class CylinderLockSync : ScheduleMatcher<ManageDevicesRouteParameters>
{
    private sealed partial class CylinderRefreshRequest
    {
        public async Task RefreshCylinderAsync()
        {
            // A null PremiseId throws ArgumentException before CreateLock is called; a missing
            // lock group sends an empty code and name instead.
            await Owner.moduleSource.CreateLock(
                Cylinder.Id,
                Cylinder.LockNumber,
                Cylinder.LockGroup?.Code ?? string.Empty,
                string.Empty,
                Cylinder.Description,
                Cylinder.Name,
                Cylinder.LockGroup?.Name ?? string.Empty,
                Cylinder.PremiseId ?? throw new ArgumentException("Premise ID cannot be null"),
                Cylinder.IsEnabled);
        }
    }
}
