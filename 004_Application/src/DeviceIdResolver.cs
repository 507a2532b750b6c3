/*
 * Resolves the id to register for an online device from its product code. N501 devices use their
 * own id, N502 devices use the id of their display schedule, and any other code gives Guid.Empty.
 */
using JaldaTra.Shared.OnlineDevices;
using System;
using System.Threading.Tasks;

public class DeviceIdResolver : IOnlineDeviceProvisioner
{
    private readonly ILockDisplayService lockDisplayService;

    public DeviceIdResolver(ILockDisplayService lockDisplayService)
    {
        this.lockDisplayService = lockDisplayService;
    }

    public async Task<Guid> RegisterOnlineDevice(Guid deviceId, OnlineDeviceProductCode productCode)
    {
        switch (productCode)
        {
            case OnlineDeviceProductCode.N501:
                return deviceId;
            case OnlineDeviceProductCode.N502:
                // Only the N502 branch awaits the lock display service.
                var device = await lockDisplayService.GetDeviceDisplayInfo(deviceId);
                return device.Schedule.Id;
            default:
                // Unknown product codes return Guid.Empty instead of throwing.
                return Guid.Empty;
        }
    }
}
