/*
 * Queries devices and locks: pages of devices with their newest version, available devices,
 * devices with a blocklist, a device count and a lock list. Per-device lookups return an instance,
 * packet data and a work assignment; each needs the DeviceType as well as the id.
 */
using JaldaTra.Application.Devices;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Locks.Device.Get;
using JaldaTra.Shared.Locks;

public interface ILockQueryService
{
    Task<List<DeviceWithNewestVersion>> GetDevicesPage(PaginationQueryParameters paginationParams);
    Task<List<DeviceWithNewestVersion>> GetAvailableDevices(PaginationQueryParameters paginationParams);
    Task<List<DeviceWithNewestVersion>> GetDevicesWithBlocklist(DevicesWithBlocklistQueryParameters queryParams);
    Task<int> GetDeviceCount();
    Task<IDevice> GetDeviceInstance(Guid deviceId, DeviceType deviceType);
    Task<List<LockDescriptor>> GetLockList();
    Task<PacketData> GetLockDevice(Guid deviceId, Guid premiseId, DeviceType deviceType);
    Task<WorkRecord> GetDeviceAssignment(Guid deviceId, Guid premiseId, DeviceType deviceType);
}
