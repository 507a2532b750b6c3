/*
 * Registers an online device under a product code and returns a Guid.
 */
using JaldaTra.Shared.OnlineDevices;

public interface IOnlineDeviceProvisioner
{
    Task<Guid> RegisterOnlineDevice(Guid deviceId, OnlineDeviceProductCode productCode);
}
