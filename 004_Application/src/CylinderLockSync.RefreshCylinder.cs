public partial class CylinderLockSync : ScheduleMatcher<ManageDevicesRouteParameters>
{
    private sealed partial class CylinderRefreshRequest
    {
        /// <summary>
        /// Passes the Cylinder's fields to the owner's moduleSource.CreateLock and awaits it, so
        /// any failure from that call surfaces here.
        /// </summary>
        public async Task RefreshCylinderAsync()
        {
            // Null product code or S50 values become empty strings, but a null PremiseId throws
            // ArgumentException while the arguments are evaluated, before CreateLock runs.
            await Owner.moduleSource.CreateLock(
                Cylinder.Id,
                Cylinder.Name,
                Cylinder.ProductCode ?? string.Empty,
                string.Empty,
                Cylinder.TimeZone,
                Cylinder.S50DeviceInformation?.Primary ?? string.Empty,
                Cylinder.S50DeviceInformation?.Secondary ?? string.Empty,
                Cylinder.PremiseId ?? throw new ArgumentException("Premise ID cannot be null"),
                Cylinder.IsCollectAuditTrailsSelected);
        }
    }
}
