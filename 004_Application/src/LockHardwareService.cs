/*
 * Sends device hardware registration and version-status updates to the locks provider, picking the
 * provider call by device type. Only online modules and S50 devices are handled. Each method
 * returns the provider's task without awaiting it.
 */
using JaldaTra.Domain.Locks;
using JaldaTra.Shared.Locks;

public class LockHardwareService(ILocksProvider locksProvider) : IDeviceRegistrationService
{
    public Task RegisterDevice(Guid id, DeviceType deviceType, Guid deviceId, string hardwarePacket, string rawBytes)
    {
        return deviceType switch
        {
            DeviceType.OnlineModule => locksProvider.SaveOnlineModuleHardPacket(id, deviceId, hardwarePacket, rawBytes),
            DeviceType.S50 => locksProvider.SaveS50HardPacket(id, deviceId, hardwarePacket, rawBytes),
            _ => throw new ArgumentOutOfRangeException(nameof(deviceType), deviceType, null)
        };
    }

    public Task UpdateDeviceStatus(Guid id, Guid deviceId, string versionType, DeviceStatus state, DeviceType type)
    {
        return type switch
        {
            DeviceType.OnlineModule => locksProvider.SetOnlineModuleVersionState(id, deviceId, versionType, state),
            DeviceType.S50 => locksProvider.SetS50VersionState(id, deviceId, versionType, state),
            _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
        };
    }
}
