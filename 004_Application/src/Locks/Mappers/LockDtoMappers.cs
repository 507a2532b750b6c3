/*
 * Extension methods that copy domain lock DTOs into application-layer records. An online module
 * snapshot combines the module, its linked network module and relay locks the caller has already
 * mapped, and takes every version-specific field from the module's single newest version. The
 * relay and relay-lock mappers copy fields directly, and the relay-lock mapper adds one derived
 * flag.
 */
namespace JaldaTra.Application.Locks.Mappers;

public static class LockDtoMappers
{
    internal static OnlineModuleSnapshot ToOnlineModuleSnapshot(this JaldaTra.Domain.Locks.Get.OnlineModuleDto module, JaldaTra.Domain.NetworkModules.Get.NetworkModuleDto networkModule, System.Collections.Generic.List<RelayLockDescriptor> relayLocks)
    {
        JaldaTra.Domain.Locks.Get.OnlineModuleVersionDto version;
        bool isReadyForProgramming;
        // Single throws unless exactly one version is flagged as newest, so a module with zero or
        // two newest versions fails the whole mapping instead of one being picked.
        version = System.Linq.Enumerable.Single<JaldaTra.Domain.Locks.Get.OnlineModuleVersionDto>(module.Versions, v => v.IsNewest);
        isReadyForProgramming = JaldaTra.Domain.Locks.ProgrammingValidations.IsReadyForProgramming(version.State);
        // The arguments must stay in the order of the snapshot constructor's positional
        // parameters. Both relay durations become null when the version has no RelayBasicControl.
        return new OnlineModuleSnapshot(module.Id, version.Id, new JaldaTra.Application.Locks.LockPremise(module.Premise.Id, module.Premise.Name), ToDisplayDeviceState(module, version), module.Name, module.Cylinder, module.CylinderExtension, module.HardwareVersion, module.InUse, module.BlocklistId, new LinkedNetworkModule(networkModule.Id, networkModule.Name), module.ProgrammedBlocklistVersion, module.ProgrammedDstVersion, module.SerialNumber, module.SoftwareVersion, module.TimeZoneId, relayLocks, version.State, version.IsAuditTrailCollected, networkModule.UpdateSettings.UpdateTimeFromMidnightInSeconds, version.WorkType, isReadyForProgramming, version.IsProgrammed, version.IsFlipFlopped, version.IsNetworkModuleAuditTrailSaved, version.IsOnlineOpeningRequired, version.RelayBasicControl?.K1RelayControlDurationSeconds, version.RelayBasicControl?.K2RelayControlDurationSeconds);
    }

    internal static RelayLockDescriptor ToRelayLock(this JaldaTra.Domain.Locks.Get.RelayLockDto relayLock)
    {
        // The last argument is derived: it is true when AccessTypes contains AccessType.Key, so a
        // set holding Key gives true and an empty set gives false.
        return new RelayLockDescriptor(relayLock.AccessTypes, relayLock.Id, relayLock.Name, relayLock.ControlDuration, relayLock.ControlMode, relayLock.CreatedAt, relayLock.CreatedBy, relayLock.ModifiedAt, relayLock.ModifiedBy, relayLock.PlacementCode, relayLock.PremiseId, relayLock.RelayId, relayLock.AccessTypes.Contains(JaldaTra.Shared.Locks.AccessType.Key));
    }

    internal static RelayTransition ToRelay(this JaldaTra.Domain.Locks.Get.RelayDto relay)
    {
        return new RelayTransition(relay.DesiredState, relay.Id, relay.Name, relay.RelayNumber, relay.ReportedState, relay.UniqueAccessRightId);
    }

    internal static JaldaTra.Application.Locks.Mappers.DisplayDeviceState ToDisplayDeviceState(this JaldaTra.Domain.Locks.Get.OnlineModuleDto module, JaldaTra.Domain.Locks.Get.OnlineModuleVersionDto version)
    {
        // The display state depends only on the version's State and WorkType.
        return DeviceMappers.ToDisplayState(version.State, version.WorkType);
    }
}
