/// <summary>
/// Reads the display snapshot of each device attached to a network module: it fetches the module's
/// details, then asks the display service about every attached device and returns the snapshots in
/// the order the module lists its devices.
/// </summary>
public class DeviceRouteLoader : ILockReader
{
    private readonly INetworkModuleService networkModuleService;
    private readonly ILockDisplayService lockDisplayService;

    public DeviceRouteLoader(INetworkModuleService networkModuleService, ILockDisplayService lockDisplayService)
    {
        this.networkModuleService = networkModuleService;
        this.lockDisplayService = lockDisplayService;
    }

    public async Task<IEnumerable<OnlineModuleSnapshot>> ReadLockKeys(Guid networkModuleId)
    {
        var moduleDetails = await networkModuleService.GetNetworkModuleDetails(networkModuleId);
        var entries = moduleDetails.AttachedDevices;
        var devices = new List<OnlineModuleSnapshot>();

        foreach (var entry in entries)
        {
            // Each call is awaited before the next starts, so one request runs at a time; if any
            // call throws, the snapshots gathered so far are not returned.
            devices.Add(await lockDisplayService.GetDeviceDisplayInfo(entry.Id));
        }

        return devices;
    }
}
