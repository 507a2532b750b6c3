/*
 * Queries network modules as OnlineDevice lists, optionally with a total count. Per module id it
 * returns the config, update schedule, channel schedules and active state; it also gives an
 * overall count.
 */
using JaldaTra.Domain.NetworkModules.Get;

public interface INetworkModuleService
{
    Task<List<OnlineDevice>> GetNetworkModules(NetworkModuleQueryParameters queryParams);
    Task<(int totalCount, List<OnlineDevice> data)> GetNetworkModulesWithCount(NetworkModuleQueryParameters queryParams);
    Task<NetworkModuleConfig> GetNetworkModuleDetails(Guid moduleId);
    Task<UpdateSchedule> GetNetworkModuleStatus(Guid moduleId);
    Task<int> GetNetworkModuleCount();
    Task<List<ModuleSchedule>> GetNetworkModuleChannels(Guid moduleId);
    Task<bool> IsNetworkModuleActive(Guid moduleId);
}
