/*
 * Turns device-editing view models into shared descriptors: an online module page becomes a
 * ModuleSegment with its relay locks, a network module page becomes a NetworkModuleDescriptor, and
 * a lock becomes a ProgramLocksDevice with a display name for its type. The network mapping does
 * not map online modules itself, so the caller must pass in segments already built, for example by
 * ToOnlineModuleInformation. Relay locks go through a private helper, so one relay lock with no
 * premise makes the whole online module mapping throw.
 */
using dalbeNia.wpf.IxneZo.Devices.Manage;
using dalbeNia.wpf.IxneZo.Devices.Program;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.NetworkModules;
using JaldaTra.Shared.Premises;
using System;
using System.Collections.Generic;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.Devices.Mappers
{
    public static class DevicesMappers
    {
        /// <summary>
        /// The id comes from the caller, not the view model. A null name becomes an empty string,
        /// and the third argument is always empty. A missing linked network module becomes
        /// Guid.Empty with an empty name rather than null.
        /// </summary>
        public static ModuleSegment ToOnlineModuleInformation(this OnlinePageViewModel onlinePageViewModel, Guid id)
        {
            // ToList maps every relay lock now, so a lock with no premise throws before any
            // ModuleSegment exists.
            var relayLocks = onlinePageViewModel.RelayLockViewModels
                .Select(x => x.ToRelayLockInformation()).ToList();

            return new ModuleSegment(
                id,
                onlinePageViewModel.Name ?? string.Empty,
                string.Empty,
                new LinkedNetworkModule(
                    onlinePageViewModel.LinkedNetworkModule?.Id ?? Guid.Empty,
                    onlinePageViewModel.LinkedNetworkModule?.Name ?? string.Empty
                    ),
                onlinePageViewModel.SerialNumber,
                relayLocks,
                onlinePageViewModel.UpdateTimeFromMidnightInSeconds
            );
        }

        public static NetworkModuleDescriptor ToNetworkModuleInformation(this NetworkPageViewModel vm, List<ModuleSegment> attachedOnlineModules)
        {
            // Both flags are inverted view-model values: DHCP is on unless "do not use DHCP" is
            // selected, and the DNS flag is true when the DNS fields are hidden. The server public
            // key is sent only in the two public-key pinning modes and is null otherwise. The type
            // is always N500.
            return new NetworkModuleDescriptor(
                vm.SerialNumber,
                !vm.IsDoNotUseDhcpSelected,
                vm.DefaultGateway,
                vm.NetworkMask,
                vm.StaticIpAddress,
                !vm.AreDnsServerFieldsVisible,
                vm.PreferredDnsServer,
                vm.SecondaryDnsServer,
                vm.GetNetworkModulePinningMode() is NetworkModulePinningMode.PublicKeyCheck or NetworkModulePinningMode.PublicKeyAndDomainCheck
                    ? vm.ServerPublicKey
                    : null,
                vm.GetNetworkModulePinningMode(),
                NetworkModuleType.N500,
                vm.UpdateTimeFromMidnightInSeconds,
                attachedOnlineModules
            );
        }

        public static ProgramLocksDevice ToProgramLocksDevice(this LockViewModel vm)
        {
            // A null feature list becomes an empty array. The type text comes from
            // MapDeviceTypeToString.
            return new ProgramLocksDevice(
                vm.Id,
                vm.Name,
                vm.Placement,
                vm.ProductCode,
                vm.IsProductCodeUpdated,
                vm.State,
                vm.DeviceStatus,
                vm.LockType,
                DevicesMappers.MapDeviceTypeToString(vm.LockType),
                vm.SerialNumber,
                vm.NewestVersionId,
                vm.BlocklistId,
                vm.BlocklistName,
                vm.PremiseName,
                vm.Features?.ToArray() ?? Array.Empty<string>(),
                vm.IsHybrid,
                vm.IsMaximus,
                vm.WorkType
            );
        }

        /// <summary>
        /// Five device types map to localized strings. Any other value falls back to its enum name,
        /// so an undefined value prints as its number.
        /// </summary>
        public static string MapDeviceTypeToString(DeviceType type)
        {
            switch (type)
            {
                case DeviceType.Maximus:
                    return DevicesStrings.DeviceTypeMaximus;
                case DeviceType.Hybrid:
                    return DevicesStrings.DeviceTypeHybrid;
                case DeviceType.S50:
                    return DevicesStrings.DeviceTypeS50;
                case DeviceType.OnlineModule:
                    return SharedStrings.OnlineModule;
                case DeviceType.NetworkModule:
                    return SharedStrings.NetworkModule;
                default:
                    return type.ToString();
            }
        }

        /// <summary>
        /// Called only from ToOnlineModuleInformation.
        /// </summary>
        private static DeviceRelayKey ToRelayLockInformation(this RelayLockViewModel vm)
        {
            // Every relay lock must have a served premise, or this throws
            // InvalidOperationException. The relay mode is always Relay (plain relay) whatever the view
            // model shows.
            if (vm.SelectedPremise is null)
                throw new InvalidOperationException("Selected premise must not be null.");

            // DeviceRelayKey's number is the relay lock's unlock duration in seconds (004's
            // DeviceInformation.CreateFromModuleSource fills it from the relay lock's control
            // duration, and OnlinePageViewModel reads it back into UnlockDurationViewModel).
            return new DeviceRelayKey(
                id: vm.UnlockDurationViewModel.UnlockDurationInSeconds,
                label: vm.Name,
                code: vm.PlacementCode,
                key: vm.SelectedPremise.Id,
                icon: vm.SelectedPremise.Icon,
                note: vm.SelectedPremise?.Name ?? string.Empty,
                relayMode: RelayMode.Relay,
                isForced: vm.IsRemoteUnlockSelected
            );
        }
    }
}
