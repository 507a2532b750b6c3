/*
 * Queues a cylinder refresh step into a workflow for each newly added device that passes an
 * eligibility filter. The file also holds a nested cache of device-type predicates, id selectors
 * and relay-parameter builders. SyncLocks filters parameters.AddedDevices through a delegate
 * stored in DelegateCache.UnspecifiedDeviceFilter. For each surviving device it builds a
 * CylinderRefreshRequest owned by this instance. DelegateCache keeps one shared Instance whose
 * methods can be bound into static Func fields, so a delegate, once assigned, is reused on later
 * calls. Its predicates sort devices by DeviceType into three groups: S50 or OnlineModule,
 * Unknown, and NetworkModule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using JaldaTra.Shared.Locks;
using JaldaTra.Domain.Locks;
using JaldaTra.Domain.Locks.Create;

public partial class CylinderLockSync : ScheduleMatcher<ManageDevicesRouteParameters>
{
    /// <summary>
    /// Looks only at AddedDevices, so a device outside that list gets no refresh step here. The
    /// workflow is touched only when at least one device passes the filter, so with no eligible
    /// devices nothing is added.
    /// </summary>
    private void SyncLocks(ManageDevicesRouteParameters parameters, Workflow workflow)
    {
        // The ??= binds Instance.IsEligibleDevice into the static field only while it is null, so
        // the first call creates the delegate and later calls reuse it. Where is lazy: the filter
        // runs as the foreach enumerates, and an empty AddedDevices queues nothing.
        var eligibleDevices = parameters.AddedDevices.Where(DelegateCache.UnspecifiedDeviceFilter ??= DelegateCache.Instance.IsEligibleDevice);
        foreach (var device in eligibleDevices)
        {
            // A fresh request per device gives each queued step its own Cylinder and Owner instead
            // of one object shared across iterations.
            var request = new CylinderRefreshRequest();
            request.Owner = this;
            request.Cylinder = device;
            // Only the method group is queued, so the refresh runs when the workflow executes it
            // and SyncLocks returns after queuing. The 0 is handed to Workflow.Add unchanged.
            workflow.Add(request.RefreshCylinderAsync, 0);
        }
    }

    [Serializable]
    private sealed partial class DelegateCache
    {
        /// <summary>
        /// The single object that the static delegate fields bind to. Its methods read only their
        /// arguments, never instance state, so one instance serves every caller.
        /// </summary>
        public static readonly DelegateCache Instance = new DelegateCache();
        /// <summary>
        /// These static slots start null and are shared by all CylinderLockSync instances.
        /// SyncLocks shows the pattern of filling a slot with ??= on first use, without any lock.
        /// </summary>
        public static Func<DeviceInformation, bool> FilterDeviceTypeOne;
        public static Func<DeviceInformation, bool> FilterDeviceTypeTwo;
        public static Func<DeviceInformation, bool> FilterDeviceTypeThree;
        public static Func<DeviceInformation, Guid> DeviceIdSelector;
        public static Func<ModuleSegment, Guid> EntityIdSelector;
        public static Func<DeviceInformation, bool> FilterDeviceTypeFour;
        public static Func<DeviceInformation, bool> FilterDeviceTypeFive;
        public static Func<DeviceInformation, bool> FilterDeviceTypeSix;
        public static Func<DeviceInformation, bool> FilterDeviceTypeSeven;
        public static Func<DeviceInformation, bool> FilterDeviceTypeEight;
        public static Func<DeviceInformation, bool> FilterDeviceTypeNine;
        public static Func<DeviceInformation, bool> FilterDeviceTypeTen;
        public static Func<DeviceInformation, bool> FilterDeviceTypeEleven;
        public static Func<DeviceInformation, bool> FilterDeviceTypeTwelve;
        public static Func<DeviceInformation, bool> FilterDeviceTypeThirteen;
        public static Func<DeviceRelayKey, RelayLockParameters> RelayParametersSelector;
        public static Func<DeviceInformation, bool> FilterDeviceTypeFourteen;
        public static Func<DeviceInformation, bool> FilterDeviceTypeFifteen;
        public static Func<DeviceInformation, IEnumerable<ModuleSegment>> LinkedItemsSelector;
        public static Func<ModuleSegment, Guid> LinkIdSelector;
        public static Func<DeviceInformation, bool> FilterDeviceTypeSixteen;
        public static Func<DeviceInformation, bool> FilterDeviceTypeSeventeen;
        public static Func<ModuleSegment, Guid> LinkIdSelectorAlt;
        public static Func<DeviceInformation, bool> FilterDeviceTypeEighteen;
        public static Func<DeviceRelayKey, RelayLockParameters> RelayParametersSelectorAlt;
        public static Func<DeviceInformation, bool> FilterDeviceTypeNineteen;
        public static Func<DeviceInformation, bool> FilterDeviceTypeTwenty;
        public static Func<DeviceInformation, bool> FilterDeviceTypeTwentyOne;
        public static Func<DeviceInformation, bool> UnspecifiedDeviceFilter;

        /// <summary>
        /// True only for S50 or OnlineModule. IsInputDeviceGroup, IsSomeDeviceType,
        /// IsRelayDeviceOpenable and IsControllable run the same test, so changing the accepted
        /// types means editing all five.
        /// </summary>
        internal bool IsInputDeviceType(DeviceInformation device)
        {
            return device.DeviceType is DeviceType.S50 or DeviceType.S50 or DeviceType.OnlineModule;
        }

        /// <summary>
        /// Matches only DeviceType.Unknown. Six other IsUnspecifiedDevice variants below give the
        /// same answer for every device.
        /// </summary>
        internal bool IsUnspecifiedDevice(DeviceInformation device)
        {
            return device.DeviceType == DeviceType.Unknown;
        }

        /// <summary>
        /// True only for NetworkModule. Seven other IsDeviceTypeThree variants repeat this exact
        /// check.
        /// </summary>
        internal bool IsDeviceTypeThree(DeviceInformation device)
        {
            return device.DeviceType == DeviceType.NetworkModule;
        }

        /// <summary>
        /// Selector form of device.Id, with the signature that the DeviceIdSelector slot expects.
        /// </summary>
        internal Guid GetDeviceId(DeviceInformation device)
        {
            return device.Id;
        }

        /// <summary>
        /// Defers to the segment's GetGuid. GetLinkEntityId and GetLinkEntityIdAlt do the same,
        /// matching the three ModuleSegment-to-Guid slots.
        /// </summary>
        internal Guid GetEntityId(ModuleSegment segment)
        {
            return segment.GetGuid();
        }

        internal bool IsInputDeviceGroup(DeviceInformation device)
        {
            return device.DeviceType is DeviceType.S50 or DeviceType.S50 or DeviceType.OnlineModule;
        }

        internal bool IsUnspecifiedDeviceAlt(DeviceInformation device)
        {
            return device.DeviceType == DeviceType.Unknown;
        }

        internal bool IsDeviceTypeThreeAlt(DeviceInformation device)
        {
            return device.DeviceType == DeviceType.NetworkModule;
        }

        internal bool IsDeviceTypeThreeSecond(DeviceInformation device)
        {
            return device.DeviceType == DeviceType.NetworkModule;
        }

        internal bool IsSomeDeviceType(DeviceInformation device)
        {
            return device.DeviceType is DeviceType.S50 or DeviceType.S50 or DeviceType.OnlineModule;
        }

        internal bool IsUnspecifiedDeviceThird(DeviceInformation device)
        {
            return device.DeviceType == DeviceType.Unknown;
        }

        internal bool IsDeviceTypeThreeThird(DeviceInformation device)
        {
            return device.DeviceType == DeviceType.NetworkModule;
        }

        internal bool IsRelayDeviceOpenable(DeviceInformation device)
        {
            return device.DeviceType is DeviceType.S50 or DeviceType.S50 or DeviceType.OnlineModule;
        }

        internal bool IsUnspecifiedDeviceFourth(DeviceInformation device)
        {
            return device.DeviceType == DeviceType.Unknown;
        }

        internal bool IsDeviceTypeThreeFourth(DeviceInformation device)
        {
            return device.DeviceType == DeviceType.NetworkModule;
        }

        /// <summary>
        /// Copies a relay key field by field: Id becomes ControlDuration, Code becomes
        /// PlacementCode, IsForced decides CanBeOpenedRemotely, Key becomes PremiseId and Label
        /// becomes Name. ControlMode is always Pulse, whatever the key holds.
        /// </summary>
        internal RelayLockParameters BuildRelayLockParameters(DeviceRelayKey relayKey)
        {
            return new RelayLockParameters
            {
                ControlDuration = relayKey.Id,
                ControlMode = RelayInputControlMode.Pulse,
                PlacementCode = relayKey.Code,
                CanBeOpenedRemotely = relayKey.IsForced,
                PremiseId = relayKey.Key,
                Name = relayKey.Label
            };
        }

        internal bool IsControllable(DeviceInformation device)
        {
            return device.DeviceType is DeviceType.S50 or DeviceType.S50 or DeviceType.OnlineModule;
        }

        internal bool IsUnspecifiedDeviceFifth(DeviceInformation device)
        {
            return device.DeviceType == DeviceType.Unknown;
        }

        /// <summary>
        /// Returns the sections of the device's NetworkModuleInformation, with the signature of the
        /// LinkedItemsSelector slot. Each section can then be turned into an id by the
        /// GetLinkEntityId selectors.
        /// </summary>
        internal IEnumerable<ModuleSegment> GetLinkedItems(DeviceInformation device)
        {
            return device.NetworkModuleInformation.GetSections();
        }

        internal Guid GetLinkEntityId(ModuleSegment segment)
        {
            return segment.GetGuid();
        }

        internal bool IsDeviceTypeThreeFifth(DeviceInformation device)
        {
            return device.DeviceType == DeviceType.NetworkModule;
        }

        internal bool IsUnspecifiedDeviceSixth(DeviceInformation device)
        {
            return device.DeviceType == DeviceType.Unknown;
        }

        internal Guid GetLinkEntityIdAlt(ModuleSegment segment)
        {
            return segment.GetGuid();
        }

        internal bool IsDeviceTypeThreeSixth(DeviceInformation device)
        {
            return device.DeviceType == DeviceType.NetworkModule;
        }

        /// <summary>
        /// Same mapping as BuildRelayLockParameters, including the fixed Pulse mode. To keep both
        /// results the same, any change to one mapping must be copied to the other.
        /// </summary>
        internal RelayLockParameters BuildRelayLockParametersFromRequest(DeviceRelayKey relayKey)
        {
            return new RelayLockParameters
            {
                ControlDuration = relayKey.Id,
                ControlMode = RelayInputControlMode.Pulse,
                PlacementCode = relayKey.Code,
                CanBeOpenedRemotely = relayKey.IsForced,
                PremiseId = relayKey.Key,
                Name = relayKey.Label
            };
        }

        internal bool IsUnspecifiedDeviceSeventh(DeviceInformation device)
        {
            return device.DeviceType == DeviceType.Unknown;
        }

        internal bool IsDeviceTypeThreeSeventh(DeviceInformation device)
        {
            return device.DeviceType == DeviceType.NetworkModule;
        }
    }
}
