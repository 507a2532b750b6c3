/*
 * Turns the device changes in a ManageDevicesRouteParameters into queued work. Each entry method
 * opens a labelled section on Secondary and adds deferred callbacks to it, one per device, chosen
 * by DeviceType. Devices are checked and mapped while they are queued, so missing PremiseId or
 * module information throws before later devices are queued. Removal queues locks, then unlinked
 * online modules, then network modules, and addition shares one section across lock syncing,
 * network module handling and relay lock creation.
 */
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Locks.Create;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;

public partial class CylinderLockSync : ScheduleMatcher<ManageDevicesRouteParameters>
{
    private void UpdateDevices(ManageDevicesRouteParameters action)
    {
        var updatingDevices = this.Secondary.AddSection(SharedStrings.UpdatingDevices);

        // Devices of types other than S50, NetworkModule or OnlineModule pass every filter in this
        // method and are never queued.
        var locksToProcess = action.UpdatedDevices.Where(d => d.DeviceType == DeviceType.S50);
        foreach (var lockToProcess in locksToProcess)
        {
            if (lockToProcess.PremiseId is null)
            {
                throw new ArgumentNullException("PremiseId");
            }

            // The lambda is only added here, not run. Each foreach iteration has its own variable,
            // so every callback submits its own lock.
            updatingDevices.Add(() => this.SubmitLock(lockToProcess));
        }

        var networkModulesToProcess = action.UpdatedDevices.Where(d => d.DeviceType == DeviceType.NetworkModule);
        foreach (var networkModuleToProcess in networkModulesToProcess)
        {
            // Both values are required, and a missing one of either kind throws with the parameter
            // name NetworkModuleInformation.
            if (networkModuleToProcess.NetworkModuleInformation is null || networkModuleToProcess.PremiseId is null)
            {
                throw new ArgumentNullException("NetworkModuleInformation");
            }

            updatingDevices.Add(() => this.UpdateNetworkModule(networkModuleToProcess));
        }

        var modulesToProcess = action.UpdatedDevices.Where(d => d.DeviceType == DeviceType.OnlineModule);
        foreach (var moduleToProcess in modulesToProcess)
        {
            if (moduleToProcess?.OnlineModuleInformation is null)
            {
                throw new ArgumentNullException("OnlineModuleInformation");
            }

            // ToList builds the relay parameters now, so the queued callback receives a ready list
            // rather than a query that would run later.
            var relayLockParameters = moduleToProcess.OnlineModuleInformation.GetItems().Select(l => new RelayLockParameters()
            {
                ControlDuration = l.Id,
                PremiseId = l.Key,
                Name = l.Label,
                PlacementCode = l.Code,
                CanBeOpenedRemotely = l.IsForced
            }).ToList();

            updatingDevices.Add(() => this.UpdateOnlineModule(moduleToProcess, relayLockParameters));
        }
    }

    private void RemoveDevices(ManageDevicesRouteParameters action)
    {
        var updatingDevices = this.Secondary.AddSection(SharedStrings.RemovingDevices);

        var locks = action.DeletedDevices.Where(d => d.DeviceType == DeviceType.S50);
        foreach (var lockToRemove in locks)
        {
            updatingDevices.Add(() => this.DeleteLock(lockToRemove));
        }

        // The null-forgiving operator means a deleted network module without
        // NetworkModuleInformation throws once ToList runs. ToList also keeps Contains from
        // re-running the query for each online module.
        var linkedOnlineModuleIds = action.DeletedDevices
            .Where(d => d.DeviceType == DeviceType.NetworkModule)
            .SelectMany(d => d.NetworkModuleInformation!.GetSections())
            .Select(m => m.GetGuid()).ToList();

        var onlineModules = action.DeletedDevices.Where(d => d.DeviceType == DeviceType.OnlineModule);
        foreach (var onlineModule in onlineModules)
        {
            // For example, if a deleted network module lists a section whose GUID equals a deleted
            // online module's Id, that online module gets no DeleteOnlineModule callback, and only
            // the network module's deletion is queued.
            if (linkedOnlineModuleIds.Contains(onlineModule.Id))
            {
                continue;
            }

            updatingDevices.Add(() => this.DeleteOnlineModule(onlineModule));
        }

        var networkModules = action.DeletedDevices.Where(d => d.DeviceType == DeviceType.NetworkModule);
        foreach (var networkModule in networkModules)
        {
            updatingDevices.Add(() => this.DeleteNetworkModule(networkModule));
        }
    }

    private void AddDevices(ManageDevicesRouteParameters action)
    {
        // All three steps add to this one section, in the order they are called.
        var updatingLocksNotification = this.Secondary.AddSection(SharedStrings.AddingDevices);
        this.SyncLocks(action, updatingLocksNotification);
        this.ProcessNetworkModules(action, updatingLocksNotification);
        this.UpdateRelayLocks(action, updatingLocksNotification);
    }

    private void UpdateRelayLocks(ManageDevicesRouteParameters action, Workflow updatingDevices)
    {
        var devicesWithModuleInformation = action.AddedDevices.Where(d => d.DeviceType == DeviceType.OnlineModule);
        foreach (var deviceWithModuleInformation in devicesWithModuleInformation)
        {
            if (deviceWithModuleInformation.OnlineModuleInformation is null)
            {
                throw new ArgumentNullException("OnlineModuleInformation");
            }

            // The mapping is the same as in UpdateDevices and is built eagerly too, but here the
            // callback adds the module and creates its relay locks.
            var relayLockParameters = deviceWithModuleInformation.OnlineModuleInformation.GetItems().Select(l => new RelayLockParameters()
            {
                ControlDuration = l.Id,
                PremiseId = l.Key,
                Name = l.Label,
                PlacementCode = l.Code,
                CanBeOpenedRemotely = l.IsForced
            }).ToList();

            updatingDevices.Add(() => this.AddModuleAndCreateRelayLocks(deviceWithModuleInformation, relayLockParameters));
        }
    }

    private void ProcessNetworkModules(ManageDevicesRouteParameters action, Workflow updatingDevices)
    {
        var devicesWithNetworkModule = action.AddedDevices.Where(d => d.DeviceType == DeviceType.NetworkModule);

        foreach (var deviceWithNetworkModule in devicesWithNetworkModule)
        {
            if (deviceWithNetworkModule.NetworkModuleInformation is null || deviceWithNetworkModule.PremiseId is null)
            {
                throw new ArgumentNullException("NetworkModuleInformation");
            }

            // This overload also takes the device Id and a second callback. That callback receives
            // a trace context and assigns cylinder locks for the whole action, not only for this
            // device.
            updatingDevices.Add(
                () => this.AssignLockGroup(deviceWithNetworkModule),
                deviceWithNetworkModule.Id,
                traceContext => this.AssignCylinderLocks(action, traceContext));
        }
    }
}
