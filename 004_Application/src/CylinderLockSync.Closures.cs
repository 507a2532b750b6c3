/*
 * Small closure-style holder classes for CylinderLockSync. Each one takes its input through public
 * fields, such as a target device, an owner, an expected guid, or a request plus the owning sync
 * instance, and exposes a single predicate or async action. The fields must be set before the
 * method is called. The predicates classify or match devices, and the async actions forward one
 * device's data to moduleSource or changeWriter.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JaldaTra.Domain.Locks;
using JaldaTra.Domain.Locks.Create;
using JaldaTra.Shared.Locks;

public partial class CylinderLockSync : ScheduleMatcher<ManageDevicesRouteParameters> {

    private sealed partial class DelegateCache {
        /// <summary>
        /// Returns true only for devices of type NetworkModule.
        /// </summary>
        internal bool IsKeyDevice(DeviceInformation device) {
            return device.DeviceType == DeviceType.NetworkModule;
        }

        /// <summary>
        /// Returns true when the type is S50 or OnlineModule; every other device type gives false.
        /// </summary>
        internal bool IsEligibleDevice(DeviceInformation device) {
            DeviceType type = device.DeviceType;
            return type == DeviceType.S50 || type == DeviceType.OnlineModule || type == DeviceType.OnlineModule;
        }
    }

    private sealed class ItemMatcher {
        public DeviceInformation Target;

        /// <summary>
        /// An item matches only when both its Id and its DeviceType equal the Target's. Target must
        /// be assigned before this runs.
        /// </summary>
        internal bool MatchesTarget(DeviceInformation item) {
            return item.Id.Equals(Target.Id) && item.DeviceType == Target.DeviceType;
        }
    }

    private sealed class Context {
        public DeviceInformation Owner;

        /// <summary>
        /// A device with no online module information gives false, so it never counts as having a
        /// different owner. For example, if the item's owner is B and Owner is A, the result is
        /// true.
        /// </summary>
        internal bool OwnerDiffers(DeviceInformation item) {
            if (item.OnlineModuleInformation == null) {
                return false;
            }
            Guid ownerId = item.OnlineModuleInformation.GetOwner().Id;
            return !ownerId.Equals(Owner.Id);
        }
    }

    private sealed class EntryHolder {
        public Guid Expected;

        /// <summary>
        /// Compares the guid returned by the entry's GetGuid with Expected.
        /// </summary>
        internal bool MatchesGuid(ModuleSegment entry) {
            return entry.GetGuid().Equals(Expected);
        }
    }

    private sealed class PremiseContext {
        public DeviceInformation Request;
        public CylinderLockSync Owner;

        /// <summary>
        /// PremiseId must hold a value. When the request has no S50 information, null is passed for
        /// both primary and secondary.
        /// </summary>
        internal async Task SubmitAsync() {
            await Owner.moduleSource.UpdateLock(
                Request.Id,
                Request.Name,
                Request.ProductCode,
                Request.TimeZone,
                Request.PremiseId.Value,
                Request.BlocklistGroupId,
                Request.S50DeviceInformation?.Primary,
                Request.S50DeviceInformation?.Secondary,
                Request.IsCollectAuditTrailsSelected);
        }
    }

    private sealed class LockUpdateRequest {
        public DeviceInformation Request;
        public CylinderLockSync Owner;

        /// <summary>
        /// Every network module field comes from NetworkModuleInformation, so that must be non-null
        /// and PremiseId must hold a value.
        /// </summary>
        internal async Task UpdateAsync() {
            await Owner.changeWriter.UpdateNetworkModuleAsync(
                Request.Id,
                Request.NetworkModuleInformation.GetIsEnabled(),
                Request.NetworkModuleInformation.GetAddress(),
                Request.NetworkModuleInformation.GetHost(),
                Request.Name,
                Request.NetworkModuleInformation.GetTag(),
                Request.NetworkModuleInformation.GetUrl(),
                Request.NetworkModuleInformation.GetCategory(),
                Request.NetworkModuleInformation.GetIsActive(),
                Request.PremiseId.Value,
                Request.NetworkModuleInformation.GetName(),
                Request.NetworkModuleInformation.GetPinningMode(),
                Request.TimeZone,
                Request.NetworkModuleInformation.GetLabel(),
                Request.NetworkModuleInformation.GetSize());
        }
    }

    private sealed class CreateRelayLockRequest {
        public DeviceInformation Request;
        public List<RelayLockParameters> Parameters;
        public CylinderLockSync Owner;

        /// <summary>
        /// The product code is passed twice, once as given and once converted by
        /// CylinderToOnlineProductCode. OnlineModuleInformation must be non-null. PremiseId is
        /// passed as it stands, without Value.
        /// </summary>
        internal async Task CreateAsync() {
            await Owner.changeWriter.CreateLockAsync(
                Request.Id,
                Request.OnlineModuleInformation.GetOwner().Id,
                Request.Name,
                Request.ProductCode,
                Request.OnlineModuleInformation.GetTitle(),
                CylinderOptions.CylinderToOnlineProductCode(Request.ProductCode),
                Request.OnlineModuleInformation.GetCode(),
                Request.BlocklistGroupId,
                Parameters,
                Request.IsCollectAuditTrailsSelected,
                Request.OnlineModuleInformation.GetOrder(),
                Request.TimeZone,
                Request.PremiseId);
        }
    }

    private sealed class DeviceAddContext {
        public DeviceInformation Request;
        public CylinderLockSync Owner;

        /// <summary>
        /// Deletes the lock whose id matches the request through moduleSource.
        /// </summary>
        internal async Task LookupAsync() {
            await Owner.moduleSource.DeleteLock(Request.Id);
        }
    }

    private sealed partial class DeviceRemovalContext {
        public DeviceInformation Request;
        public CylinderLockSync Owner;
    }
}
