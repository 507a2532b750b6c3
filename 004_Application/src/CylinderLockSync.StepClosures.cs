/*
 * Small context objects each hold a device and a reference to the enclosing CylinderLockSync. Most
 * of them turn one device change into a single call on that instance's changeWriter.
 * CylinderLockUpdater instead rewrites online-module owners in memory. Each object's fields must
 * be set before its method runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Locks;
using JaldaTra.Domain.Locks.Create;

public partial class CylinderLockSync : ScheduleMatcher<ManageDevicesRouteParameters>
{
    private sealed partial class DeviceRemovalContext
    {
        internal async Task HandleAsync()
        {
            // The stored product code is replaced by the online form derived from the request's
            // current code.
            await Owner.changeWriter.UpdateProductCode(Request.Id, CylinderOptions.CylinderToOnlineProductCode(Request.ProductCode));
        }
    }

    private sealed class NetworkModuleAddContext
    {
        public DeviceInformation Device;
        public CylinderLockSync Owner;

        internal async Task LoadProductIdsAsync()
        {
            // Devices without network-module information are skipped, so no assignment is sent.
            if (Device.NetworkModuleInformation != null)
            {
                // Each section is mapped to an id, and the whole list is written in one call.
                await Owner.changeWriter.AssignModules(
                    Device.Id,
                    Device.NetworkModuleInformation.GetSections().Select(DelegateCache.Instance.GetLinkEntityIdAlt).ToList());
            }
        }
    }

    private sealed class OnlineModuleContext
    {
        public DeviceInformation Cylinder;
        public List<RelayLockParameters> RelayParameters;
        public CylinderLockSync Owner;

        internal async Task SendRelayLockAsync()
        {
            // Owner id, code and order all come from the online module, so OnlineModuleInformation
            // must be non-null here.
            await Owner.changeWriter.CreateDeviceLockAsync(
                Cylinder.BlocklistGroupId,
                CylinderOptions.CylinderToOnlineProductCode(Cylinder.ProductCode),
                Cylinder.Name,
                Cylinder.OnlineModuleInformation.GetOwner().Id,
                Cylinder.OnlineModuleInformation.GetCode(),
                RelayParameters,
                1,
                Cylinder.PremiseId,
                Cylinder.TimeZone,
                Cylinder.OnlineModuleInformation.GetOrder(),
                Cylinder.IsCollectAuditTrailsSelected);
        }
    }

    private sealed class CylinderLockUpdater
    {
        public CylinderLockSync Service;
        public ManageDevicesRouteParameters Source;

        internal void AssignCylinderLocks(TraceContext trace)
        {
            // Trace must be set before the Where below is enumerated, because MatchesCylinderId
            // reads its SpanId.
            var filter = new CylinderMatchFilter();
            filter.Trace = trace;
            List<DeviceInformation> cylinders = Source.AddedDevices.Where(DelegateCache.Instance.IsDeviceTypeThreeSeventh).ToList();
            // A device in both lists is rewritten only once, unless TraceId equals SpanId. After
            // the first rewrite its owner id is TraceId, so it no longer matches.
            cylinders.AddRange(Source.UpdatedDevices.Where(DelegateCache.Instance.IsKeyDevice));

            foreach (DeviceInformation cylinder in cylinders.Where(filter.MatchesCylinderId))
            {
                if (cylinder.OnlineModuleInformation == null)
                {
                    continue;
                }

                ModuleSegment module = cylinder.OnlineModuleInformation;
                // The with expression copies the owner with only Id replaced, and SetOwner stores
                // that copy. For example, an owner whose id equals SpanId ends with id TraceId.
                module.SetOwner(cylinder.OnlineModuleInformation.GetOwner() with { Id = filter.Trace.TraceId });
            }
        }
    }

    private sealed class CylinderPersistRequest
    {
        public DeviceInformation Cylinder;
        public CylinderLockUpdater Updater;

        internal async Task<PersistedEntity> PersistCylinderAsync()
        {
            // Unlike LoadProductIdsAsync, there is no null check here, so the cylinder must carry
            // network-module information.
            var networkModule = Cylinder.NetworkModuleInformation;
            return await Updater.Service.changeWriter.CreateNetworkModuleAsync(
                networkModule.GetName(),
                networkModule.GetIsEnabled(),
                networkModule.GetAddress(),
                networkModule.GetHost(),
                Cylinder.Name,
                networkModule.GetTag(),
                networkModule.GetUrl(),
                networkModule.GetCategory(),
                networkModule.GetIsActive(),
                Cylinder.PremiseId.Value,
                networkModule.GetName(),
                networkModule.GetPinningMode(),
                Cylinder.TimeZone,
                networkModule.GetSize());
        }
    }

    private sealed class CylinderMatchFilter
    {
        public TraceContext Trace;

        internal bool MatchesCylinderId(DeviceInformation cylinder)
        {
            // Missing online-module information yields false instead of an exception.
            return cylinder.OnlineModuleInformation != null
                && cylinder.OnlineModuleInformation.GetOwner().Id.Equals(Trace.SpanId);
        }
    }

    private sealed partial class CylinderRefreshRequest
    {
        public DeviceInformation Cylinder;
        public CylinderLockSync Owner;
    }
}
