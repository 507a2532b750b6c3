using JaldaTra.Domain.Common;
using JaldaTra.Domain.Locks.Create;

/// <summary>
/// The steps CylinderLockSync's update, removal and addition plans queue
/// (CylinderLockSync.DeviceUpdates.cs), each running the request object that
/// CylinderLockSync.Closures.cs, .StepClosures.cs and .RefreshCylinder.cs declare for it.
/// </summary>
public partial class CylinderLockSync
{
    private Task SubmitLock(DeviceInformation device) =>
        new PremiseContext { Request = device, Owner = this }.SubmitAsync();

    private Task UpdateNetworkModule(DeviceInformation device) =>
        new LockUpdateRequest { Request = device, Owner = this }.UpdateAsync();

    /// <summary>
    /// The product code goes back in its online form, then the module's relay locks are sent.
    /// </summary>
    private async Task UpdateOnlineModule(DeviceInformation device, List<RelayLockParameters> relayLockParameters)
    {
        await new DeviceRemovalContext { Request = device, Owner = this }.HandleAsync();
        await new CreateRelayLockRequest { Request = device, Parameters = relayLockParameters, Owner = this }.CreateAsync();
    }

    private Task AddModuleAndCreateRelayLocks(DeviceInformation device, List<RelayLockParameters> relayLockParameters) =>
        new OnlineModuleContext { Cylinder = device, RelayParameters = relayLockParameters, Owner = this }.SendRelayLockAsync();

    private Task DeleteLock(DeviceInformation device) =>
        new DeviceAddContext { Request = device, Owner = this }.LookupAsync();

    private Task DeleteOnlineModule(DeviceInformation device) => changeWriter.DeleteNetworkModule(device.Id);

    /// <summary>
    /// The module's online modules are moved off it first, then the network module goes.
    /// </summary>
    private async Task DeleteNetworkModule(DeviceInformation device)
    {
        await new NetworkModuleAddContext { Device = device, Owner = this }.LoadProductIdsAsync();
        await changeWriter.DeleteNetworkModule(device.Id);
    }

    private Task<PersistedEntity> AssignLockGroup(DeviceInformation device) =>
        new CylinderPersistRequest { Cylinder = device, Updater = new CylinderLockUpdater { Service = this } }.PersistCylinderAsync();

    private void AssignCylinderLocks(ManageDevicesRouteParameters parameters, TraceContext trace) =>
        new CylinderLockUpdater { Service = this, Source = parameters }.AssignCylinderLocks(trace);
}
