/*
 * Wraps one injected provider so that callers get mapped results instead of raw records. Each
 * method awaits a single provider call, then either converts the records through DtoMappers or
 * reads fields from what comes back. No state is kept between calls, so the methods can be called
 * in any order.
 */
using JaldaTra.Domain.Common;
using JaldaTra.Domain.NetworkModules;
using JaldaTra.Domain.NetworkModules.Readers;
using JaldaTra.Domain.NetworkModules.Get;

public class NetworkModuleService : INetworkModuleService
{
    private readonly INetworkModulesProvider _networkModulesProvider;

    public NetworkModuleService(INetworkModulesProvider networkModulesProvider)
    {
        _networkModulesProvider = networkModulesProvider;
    }

    public async Task<List<OnlineDevice>> GetNetworkModules(NetworkModuleQueryParameters parameters)
    {
        var pagedResult = await _networkModulesProvider.GetOnlineDevices(parameters);
        // Turns the mapped page into a new list with a collection expression. The provider's total
        // count is dropped here; GetNetworkModulesWithCount returns it alongside the list.
        return [..pagedResult.Data.Select(device => DtoMappers.ToOnlineDevice(device))];
    }

    public async Task<(int totalCount, List<OnlineDevice> data)> GetNetworkModulesWithCount(
        NetworkModuleQueryParameters parameters)
    {
        var pagedResult = await _networkModulesProvider.GetOnlineDevices(parameters);
        List<OnlineDevice> devices = [..pagedResult.Data.Select(device => DtoMappers.ToOnlineDevice(device))];
        return (pagedResult.TotalCount, devices);
    }

    public async Task<NetworkModuleConfig> GetNetworkModuleDetails(Guid uniqueHardwareId)
    {
        var networkModule = await _networkModulesProvider.GetNetworkModule(uniqueHardwareId);
        return DtoMappers.ToNetworkModule(networkModule);
    }

    public async Task<int> GetNetworkModuleCount()
    {
        // Asks for a page holding one record and returns only the TotalCount the provider reports,
        // so almost no device data is fetched.
        var pagedResult =
            await _networkModulesProvider.GetOnlineDevices(new NetworkModuleQueryParameters
            {
                Page = 1,
                PageSize = 1
            });
        return pagedResult.TotalCount;
    }

    public async Task<List<ModuleSchedule>> GetNetworkModuleChannels(Guid moduleUniqueHardwareId)
    {
        var tasks = await _networkModulesProvider.GetNetworkModuleTasks(moduleUniqueHardwareId);
        // Maps each provider task one-to-one into a ModuleSchedule and keeps the order the
        // provider gave.
        return tasks.Select(task => DtoMappers.ToNetworkModuleTask(task))
            .ToList();
    }

    public async Task<UpdateSchedule> GetNetworkModuleStatus(Guid moduleUniqueHardwareId)
    {
        // Copies three fields from the software update info: the current version, whether an
        // update is available, and the next version.
        var softwareUpdateInfo = await _networkModulesProvider.GetNetworkModuleSoftwareUpdate(moduleUniqueHardwareId);
        return new UpdateSchedule(
            softwareUpdateInfo.CurrentVersion,
            softwareUpdateInfo.IsUpdateAvailable,
            softwareUpdateInfo.NextVersion);
    }

    public async Task<bool> IsNetworkModuleActive(Guid readerUniqueHardwareId)
    {
        // The result is the reader's HasKeypad flag from its details. No other field of the reader
        // is read.
        var reader = await _networkModulesProvider.GetReader(readerUniqueHardwareId);
        var hasKeypad = reader.ReaderDetails.HasKeypad;
        return hasKeypad;
    }
}
