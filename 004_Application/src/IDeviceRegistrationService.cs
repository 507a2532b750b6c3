/*
 * Registers a device with old and new blocklist group ids, a tag and a comment, and sets a lock's
 * DeviceStatus with the changer's id and name.
 */
using JaldaTra.Shared.Locks;

public interface IDeviceRegistrationService
{
    Task RegisterDevice(Guid oldBlocklistGroupId, DeviceType deviceType, Guid newBlocklistGroupId, string tagNumber, string comment);
    Task UpdateDeviceStatus(Guid lockId, Guid changedById, string updateUserName, DeviceStatus deviceStatus, DeviceType deviceType);
}
