/*
 * Declares the query operations for listing devices, counting programmable devices, loading one
 * device by type, and fetching programming packets and work records for a device under a license.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JaldaTra.Application.Devices;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Locks.Device.Get;
using JaldaTra.Shared.Locks;

public interface ILockQueryService {
    Task<List<DeviceWithNewestVersion>> GetDevicesWithBlocklist(
        DevicesWithBlocklistQueryParameters queryParams);

    Task<List<DeviceWithNewestVersion>> GetAvailableDevices(
        PaginationQueryParameters queryParams);

    Task<List<DeviceWithNewestVersion>> GetDevicesPage(
        PaginationQueryParameters queryParams);

    Task<int> GetDeviceCount();
    /// <summary>
    /// Returns the device behind the IDevice abstraction, so callers get a type-specific
    /// implementation chosen by deviceType.
    /// </summary>
    Task<IDevice> GetDeviceInstance(Guid deviceId, DeviceType deviceType);
    Task<List<LockDescriptor>> GetLockList();

    Task<PacketData> GetLockDevice(
        Guid deviceId,
        Guid licenseId,
        DeviceType deviceDeviceType);
    Task<WorkRecord> GetDeviceAssignment(
        Guid deviceId,
        Guid licenseId,
        DeviceType deviceType);
}
