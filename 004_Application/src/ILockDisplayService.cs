/*
 * Gathers display data for one device id: an online-module snapshot, relay lock rows, and relay
 * transitions. It also returns a state tuple whose unnamed fields are read by position.
 */
using JaldaTra.Application.Locks.Mappers;

public interface ILockDisplayService
{
    Task<OnlineModuleSnapshot> GetDeviceDisplayInfo(Guid deviceId);
    Task<List<RelayLockDescriptor>> GetDisplayDeviceRows(Guid deviceId);
    Task<List<RelayTransition>> GetLockDisplayItems(Guid deviceId);
    Task<(DisplayDeviceState, Guid?, int, bool, List<RelayLockDescriptor>)> GetDisplayDeviceState(Guid deviceId);
}
