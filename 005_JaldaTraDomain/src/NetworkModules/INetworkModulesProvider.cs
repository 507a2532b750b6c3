using JaldaTra.Domain.Common;
using JaldaTra.Domain.NetworkModules.Create;
using JaldaTra.Domain.NetworkModules.Get;
using JaldaTra.Domain.NetworkModules.Readers;
using JaldaTra.Shared.NetworkModules;

namespace JaldaTra.Domain.NetworkModules;

public interface INetworkModulesProvider
{
    /// <summary>
    /// Retrieves all online connected devices
    /// </summary>
    /// <param name="queryParameters">The query to limit the request</param>
    /// <returns>All online devices</returns>
    Task<PaginatedResponse<List<OnlineDeviceDto>>> GetOnlineDevices(NetworkModuleQueryParameters queryParameters);

    /// <summary>
    /// Retrieves a network module by its id
    /// </summary>
    /// <param name="moduleId">The module id</param>
    /// <returns>The network module</returns>
    Task<NetworkModuleDto> GetNetworkModule(Guid moduleId);

    /// <summary>
    /// Gets the current softwre update for a device.
    /// </summary>
    /// <param name="moduleId">The id of the module</param>
    /// <returns></returns>
    Task<SoftwareUpdateInfoDto> GetNetworkModuleSoftwareUpdate(Guid moduleId);
    
    /// <summary>
    /// Create and update share CreateNetworkModuleDto as their input.
    /// </summary>
    Task<NetworkModuleDto> CreateNetworkModule(CreateNetworkModuleDto networkModuleDto);

    Task UpdateNetworkModule(Guid id, CreateNetworkModuleDto request);

    Task<List<NetworkModuleTaskDto>> GetNetworkModuleTasks(Guid networkModuleId);

    /// <summary>
    /// Every scheduling argument is nullable. updateTimeFromMidnightInSeconds counts from 00:00,
    /// e.g. 7200 is 02:00, and a window length of 3600 spans one hour from there.
    /// </summary>
    Task<NetworkModuleTaskDto> SetNetworkModuleTask(Guid networkModuleId, DateTime? rebootTime, int? updateTimeFromMidnightInSeconds, int? updateWindowLengthInSeconds, NetworkModuleTaskType type);
    
    Task DeleteNetworkModule(Guid id);

    /// <summary>
    /// Readers are fetched by their own id, not through a module.
    /// </summary>
    Task<ReaderDto> GetReader(Guid readerId);
    
    /// <summary>
    /// Diagnostics are switched on and off per network module with no further options.
    /// </summary>
    Task ActivateDiagnostics(Guid networkModuleId);
    
    Task DeactivateDiagnostics(Guid networkModuleId);
    
}
