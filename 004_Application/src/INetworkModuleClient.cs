/*
 * Asynchronous client calls that create, update, assign and delete network modules, and create or
 * update the online locks and devices that take a network module id. Only CreateNetworkModuleAsync
 * and GetNetworkModule return a value; every other call returns a bare Task.
 */
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Locks.Create;
using JaldaTra.Shared.NetworkModules;
using JaldaTra.Shared.OnlineDevices;

public interface INetworkModuleClient
{
    Task AssignModules(Guid networkModuleId, List<Guid> lockIds);

    /// <summary>
    /// The clock, device time and time-zone bias are nullable; besides the module id, only the task
    /// type must always be given.
    /// </summary>
    Task SetNetworkModuleTaskAsync(
        Guid networkModuleId,
        DateTime? utcClock,
        int? deviceTime,
        int? deviceTimeZoneBias,
        NetworkModuleTaskType networkModuleTaskType
    );

    /// <summary>
    /// Takes the same fields as CreateNetworkModuleAsync plus the id, but in another order: useDhcp
    /// before name, description after premiseId, and pinning mode before certificate, so positional
    /// arguments must be checked.
    /// </summary>
    Task UpdateNetworkModuleAsync(
        Guid networkModuleId,
        bool useDhcp,
        string name,
        string serialNumber,
        string ipAddress,
        string subnetMask,
        string gateway,
        string dnsServer,
        bool isActive,
        Guid premiseId,
        string description,
        NetworkModulePinningMode pinningMode,
        string certificate,
        string firmwareVersion,
        int port
    );

    /// <summary>
    /// Returns a PersistedEntity for the new module, while the other calls here address a module by
    /// its Guid.
    /// </summary>
    Task<PersistedEntity> CreateNetworkModuleAsync(
        string name,
        bool useDhcp,
        string serialNumber,
        string ipAddress,
        string subnetMask,
        string gateway,
        string dnsServer,
        string description,
        bool isActive,
        Guid premiseId,
        string certificate,
        NetworkModulePinningMode pinningMode,
        string firmwareVersion,
        int port
    );

    Task CreateLockAsync(
        Guid lockId,
        Guid networkModuleId,
        string name,
        string serialNumber,
        string description,
        OnlineDeviceProductCode productCode,
        string firmwareVersion,
        Guid? premiseId,
        ICollection<RelayLockParameters> relayParameters,
        bool isActive,
        int channel,
        string address,
        Guid? zoneId
    );

    Task UpdateOnlineModuleAsync(
        Guid onlineModuleId,
        Guid networkModuleId,
        string name,
        string serialNumber,
        string description,
        string address,
        Guid? premiseId
    );

    /// <summary>
    /// Unlike CreateLockAsync, the lock and network module ids are nullable, a port is taken, and
    /// there is no description, firmware version or zone.
    /// </summary>
    Task CreateDeviceLockAsync(
        Guid? lockId,
        OnlineDeviceProductCode productCode,
        string name,
        Guid? networkModuleId,
        string serialNumber,
        ICollection<RelayLockParameters> relayParameters,
        int channel,
        Guid? premiseId,
        string address,
        int port,
        bool isActive
    );

    Task UpdateProductCode(Guid onlineDeviceId, OnlineDeviceProductCode productCode);

    Task DeleteNetworkModule(Guid networkModuleId);

    /// <summary>
    /// Returns a DiagnosticsActionResult for the given network module and online device.
    /// </summary>
    Task<DiagnosticsActionResult> GetNetworkModule(Guid networkModuleId, OnlineDevice onlineDevice);
}
