/*
 * Contract for asynchronously looking up a time zone identifier by network module Guid.
 */
namespace dalbeNia.wpf.IxneZo.Devices.Manage;

public interface ITimeZoneCache
{
    Task<string> GetTimeZoneIdAsync(Guid networkModuleId);
}
