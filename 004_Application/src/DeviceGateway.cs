/*
 * Answers lock and device queries by calling a locks provider and converting its responses into
 * application models. The list methods each run one provider query and map every element of its
 * Data collection. The per-device methods branch on DeviceType and raise
 * ArgumentOutOfRangeException for types they do not handle. The class keeps no state beyond its
 * three injected dependencies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JaldaTra.Application.Devices;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Locks;
using JaldaTra.Domain.Locks.Create;
using JaldaTra.Domain.Locks.Device.Get;
using JaldaTra.Domain.Locks.Get;
using JaldaTra.Shared.Locks;

/// <summary>
/// Only S50 lookups use the lock repository, and only online-module lookups use the display
/// service.
/// </summary>
public class DeviceGateway(
    ILocksProvider locksProvider,
    ILockRepository lockRepository,
    ILockDisplayService lockDisplayService) : ILockQueryService {
    /// <summary>
    /// Passes the query parameters to the provider unchanged; the three list methods differ only in
    /// which provider query they call.
    /// </summary>
    public async Task<List<DeviceWithNewestVersion>> GetDevicesWithBlocklist(
        DevicesWithBlocklistQueryParameters queryParams) {
        var response = await locksProvider.GetAllDevicesInBlocklist(queryParams);
        return response.Data.Select(device => device.MapDeviceWithNewestVersion()).ToList();
    }

    public async Task<List<DeviceWithNewestVersion>> GetAvailableDevices(
        PaginationQueryParameters queryParams) {
        var response = await locksProvider.GetAllDevicesWithoutBlocklist(queryParams);
        return response.Data.Select(device => device.MapDeviceWithNewestVersion()).ToList();
    }

    public async Task<List<DeviceWithNewestVersion>> GetDevicesPage(
        PaginationQueryParameters queryParams) {
        var response = await locksProvider.GetAllDevicesWhichCanBeProgrammed(queryParams);
        return response.Data.Select(device => device.MapDeviceWithNewestVersion()).ToList();
    }

    public async Task<int> GetDeviceCount() {
        // Asks for a single-item first page, so the response carries TotalCount while requesting
        // at most one device.
        var requestDevices =
            await locksProvider.GetDevicesWhichCanBeProgrammed(new PaginationQueryParameters {
                Page = 1,
                PageSize = 1
            });
        return requestDevices.TotalCount;
    }

    /// <summary>
    /// Only S50 and OnlineModule are supported; any other value, including ones outside the enum,
    /// throws.
    /// </summary>
    public async Task<IDevice> GetDeviceInstance(Guid deviceId, DeviceType type) {
        switch (type) {
            case DeviceType.S50:
                var lockDto = await locksProvider.GetS50Lock(deviceId);
                // Both cylinder checks run one after the other against the cylinder of the fetched
                // lock, and their results become flags on the mapped S50 device.
                var isHighSecurity = await lockRepository.IsHighSecurityCylinder(lockDto.Device.Cylinder);
                var isHybrid =
                    await lockRepository.IsHybridCylinder(lockDto.Device.Cylinder);
                return lockDto.MapS50Lock(isHighSecurity, isHybrid);
            case DeviceType.OnlineModule:
                return await lockDisplayService.GetDeviceDisplayInfo(deviceId);
            case DeviceType.Hybrid:
            case DeviceType.Maximus:
            case DeviceType.NetworkModule:
            default:
                throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }
    }

    public async Task<List<LockDescriptor>> GetLockList() {
        // Only Sort is set, so paging uses the defaults of PaginationQueryParameters.
        var response = await locksProvider.GetDeviceHeaders(queryParameters: new PaginationQueryParameters {
            Sort = "name"
        });
        return response.Data.Select(device => device.ToDeviceHeader()).ToList();
    }

    /// <summary>
    /// Supports the same two device types as GetDeviceInstance; Maximus, NetworkModule and Hybrid
    /// throw.
    /// </summary>
    public async Task<PacketData> GetLockDevice(Guid deviceId, Guid licenseId,
        DeviceType deviceDeviceType) {
        switch (deviceDeviceType) {
            case DeviceType.S50:
                var s50ProgrammingPacket = await locksProvider.GetS50ProgrammingPacketData(deviceId, licenseId);
                return s50ProgrammingPacket.MapPacketData();
            case DeviceType.OnlineModule:
                var subDeviceProgrammingPacket =
                    await locksProvider.GetOnlineModuleProgrammingPacketData(deviceId, licenseId);
                return subDeviceProgrammingPacket.MapPacketData();
            case DeviceType.Maximus:
            case DeviceType.NetworkModule:
            case DeviceType.Hybrid:
            default:
                throw new ArgumentOutOfRangeException(nameof(deviceDeviceType), deviceDeviceType, null);
        }
    }

    /// <summary>
    /// Unlike GetLockDevice, Maximus and NetworkModule share the S50 packet path here; only Hybrid
    /// and undefined values throw.
    /// </summary>
    public async Task<WorkRecord> GetDeviceAssignment(Guid deviceId, Guid licenseId, DeviceType deviceType) {
        switch (deviceType) {
            case DeviceType.S50:
            case DeviceType.Maximus:
            case DeviceType.NetworkModule:
                var s50ProgrammingPacket = await locksProvider.GetS50ProgrammingPacket(deviceId, licenseId);
                return s50ProgrammingPacket.MapPacket();
            case DeviceType.OnlineModule:
                var subDeviceProgrammingPacket =
                    await locksProvider.GetOnlineModuleProgrammingPacket(deviceId, licenseId);
                return subDeviceProgrammingPacket.MapPacket();
            case DeviceType.Hybrid:
            default:
                throw new ArgumentOutOfRangeException(nameof(deviceType), deviceType, null);
        }
    }
}
