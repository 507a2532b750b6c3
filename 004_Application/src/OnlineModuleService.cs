/*
 * Builds display data for one online module by awaiting the locks provider and the network-modules
 * provider and converting the returned DTOs with LockDtoMappers. Relay locks come from their own
 * provider call, so GetDeviceDisplayInfo and GetDisplayDeviceState each make it after reading the
 * module. The class holds only its two injected providers.
 */
using System.Threading.Tasks;

using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Domain.Locks;

using System;
using System.Collections.Generic;
using System.Linq;

public sealed partial class OnlineModuleService : ILockDisplayService
{
    private readonly ILocksProvider _locksProvider;
    private readonly JaldaTra.Domain.NetworkModules.INetworkModulesProvider _networkModulesProvider;
    
    public OnlineModuleService
    (
        ILocksProvider locksProvider,
        JaldaTra.Domain.NetworkModules.INetworkModulesProvider networkModulesProvider
    )
    {
        _locksProvider = locksProvider;
        _networkModulesProvider = networkModulesProvider;
    }
    

    /// <summary>
    /// The module, its network module and its relay locks, read in that order and mapped into one
    /// snapshot. ILockDisplayService declares it; the first commit left it out of this class.
    /// </summary>
    public async Task<OnlineModuleSnapshot> GetDeviceDisplayInfo(Guid moduleId)
    {
        var module = await _locksProvider.GetOnlineModule(moduleId);
        // Must wait for the module read, because the network module is looked up by the id that
        // module carries.
        var networkModule = await _networkModulesProvider.GetNetworkModule(module.NetworkModuleId);
        return module.ToOnlineModuleSnapshot(networkModule, await GetDisplayDeviceRows(moduleId));
    }

    /// <summary>
    /// Unwraps the provider result's Data and maps each entry with ToRelayLock, keeping the
    /// provider's order.
    /// </summary>
    public async Task<List<RelayLockDescriptor>> GetDisplayDeviceRows(Guid moduleId) =>
        (await _locksProvider.GetOnlineModuleRelayLocks(moduleId))
        .Data
        .Select(LockDtoMappers.ToRelayLock)
        .ToList();


    public async Task<List<RelayTransition>> GetLockDisplayItems(Guid moduleId) =>
        (await _locksProvider.GetOnlineModuleRelays(moduleId))
        .Data
        .Select(LockDtoMappers.ToRelay)
        .ToList();


    public async Task<(DisplayDeviceState, Guid?, int, bool, List<RelayLockDescriptor>)> GetDisplayDeviceState(Guid moduleId)
    {
        var x = await _locksProvider.GetOnlineModule(moduleId);
        // Single throws unless exactly one version is flagged newest, so zero or two newest
        // versions fail the whole call.
        var newestVersion = x.Versions.Single(o => o.IsNewest);
        bool isAuditTrailCollected = newestVersion.IsAuditTrailCollected;
        var parameters = LockDtoMappers.ToDisplayDeviceState(x, newestVersion);
        var blocklistId = x.BlocklistId;
        var progBlocklistVersion = x.ProgrammedBlocklistVersion;
        var relayLocks = await GetDisplayDeviceRows(moduleId);
        // Tuple order is mapped state, blocklist id, programmed blocklist version, audit-trail
        // flag, then relay locks.
        return (parameters, blocklistId, progBlocklistVersion, isAuditTrailCollected, relayLocks);
    }
}
