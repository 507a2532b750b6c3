/*
 * Turns online device records into grid rows. For each device, ToOnlineDeviceGridItem looks up an
 * optional details tuple by device Id and passes its parts to the status mapper, the blocklist
 * version check and the tag builder, along with the shared blocklist list. Tags come from relay
 * locks, audit trail collection and a diagnostics window, and GetLine2 phrases the diagnostics
 * time left. The methods keep no state, so each row depends only on its device, its tuple and the
 * blocklists.
 */
using dalbeNia.wpf.IxneZo.Common.Tags;
using dalbeNia.wpf.IxneZo.OnlineDevices.OnlineModuleProperties;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Domain.Blocklists.Get;
using JaldaTra.Shared;
using JaldaTra.Shared.OnlineDevices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.Devices.Mappers
{
    public static class OnlineDeviceMappers
    {
        /// <summary>
        /// From how it is read below, the tuple holds, in order: blocklist id, display state,
        /// programmed blocklist version, audit trail flag and relay locks.
        /// </summary>
        public static List<OnlineDeviceGridItem> ToOnlineDeviceGridItem(
            this List<OnlineDevice> onlineDevices,
            List<BlocklistDto> blocklists,
            Dictionary<Guid, (Guid?, DisplayDeviceState?, int?, bool, List<RelayLockDescriptor>?)> onlineDeviceDetails
        )
        {
            return onlineDevices.Select(x =>
            {
                // If the Id is absent, details stays the default tuple, with nulls and a false
                // audit flag. That row then gets empty status text, a null blocklist state and
                // only the tags that come from the device itself.
                onlineDeviceDetails.TryGetValue(x.Id, out var details);

                return new OnlineDeviceGridItem
                {
                    Id = x.Id,
                    Type = EnumToStringConverter.Convert(x.DeviceType),
                    ProductCode = EnumToStringConverter.Convert(x.ProductCode),
                    Name = x.Name,
                    Premise = x.Address,
                    SerialNumber = x.Location,
                    Status = MapOnlineDeviceStatusToGridItemStatus(details.Item2, x.Status),
                    Blocklist = ResolveBlockListUpdateStatus(blocklists, details.Item1, details.Item3),
                    Tags = ResolveTags(
                        details.Item4,
                        details.Item5,
                        x
                )};
            }).ToList();
        }

        /// <summary>
        /// Status text is empty when no display state is known. IsOnline is true only for the
        /// Online status, whatever the display state is.
        /// </summary>
        public static OnlineDeviceGridItemStatus MapOnlineDeviceStatusToGridItemStatus(DisplayDeviceState? displayState, OnlineDeviceStatus status)
        {
            return new OnlineDeviceGridItemStatus
            {
                Status = displayState != null ? displayState.Value.GetStateText() : string.Empty,
                IsOnline = status == OnlineDeviceStatus.Online,
                IsDraftState = displayState.HasValue && displayState == DisplayDeviceState.Draft
            };
        }

        private static List<Tag> ResolveTags(bool collectsAuditTrails, List<RelayLockDescriptor>? relayLocks, OnlineDevice onlineDevice)
        {
            // Tags are added in a fixed order: relay lock, then audit trails, then diagnostics.
            var tags = new List<Tag>();

            if (relayLocks != null && relayLocks.Count > 0)
            {
                tags.Add(new Tag(SharedStrings.RelayLockUppercase, DevicesStrings.DeviceHasRelayLock, TagType.Dark));
            }

            if (collectsAuditTrails)
            {
                tags.Add(new Tag(SharedStrings.AuditTrailsUppercase, DevicesStrings.DeviceCollectsAuditTrails, TagType.Light));
            }

            // A diagnostics tag needs a Link plus an Active or PendingDeactivation state.
            if (onlineDevice.Link != null)
            {
                var diagnostics = onlineDevice.Diagnostics;

                if (diagnostics == JaldaTra.Shared.NetworkModules.DiagnosticsState.Active || diagnostics == JaldaTra.Shared.NetworkModules.DiagnosticsState.PendingDeactivation)
                {
                    var timeLeft = DevicesDiagnosticsMappers.GetTimeLeft(onlineDevice);
                    // These are TimeSpan components, so whole days are dropped: 1 day 2 h 5 min
                    // gives hours 2, minutes 5.
                    var hours = timeLeft.Hours;
                    var minutes = timeLeft.Minutes;
                    var seconds = timeLeft.Seconds;

                    var timeToolTipLine1 = $"{OnlineModulesStrings.DiagnosticModeTagTooltipLine1}\n";

                    string timeToolTipLine2 = GetLine2(hours, minutes, seconds);

                    tags.Add(new Tag(SharedStrings.DiagnosticLogs.ToUpper(), timeToolTipLine1 + timeToolTipLine2, TagType.Light));
                }
            }

            return tags;
        }

        /// <summary>
        /// The first matching case wins. For example, 2 h 30 min uses HoursAndMinutes, and 2 h 0
        /// min falls through to Hours. Seconds appear only when hours and minutes are both 0.
        /// </summary>
        private static string GetLine2(int hours, int minutes, int seconds)
        {
            if (hours > 1 && minutes > 1)
                return string.Format(OnlineModulesStrings.DiagnosticModeTagTooltip_HoursAndMinutes, hours, minutes);
            if (hours == 1 && minutes == 1)
                return OnlineModulesStrings.DiagnosticModeTagTooltip_HourAndMinute;
            if (hours > 1 && minutes == 1)
                return string.Format(OnlineModulesStrings.DiagnosticModeTagTooltip_HoursAndMinute, hours);
            if (hours == 1 && minutes > 1)
                return string.Format(OnlineModulesStrings.DiagnosticModeTagTooltip_HourAndMinutes, minutes);
            if (minutes == 1 && hours == 0)
                return OnlineModulesStrings.DiagnosticModeTagTooltip_Minute;
            if (minutes > 1 && hours == 0)
                return string.Format(OnlineModulesStrings.DiagnosticModeTagTooltip_Minutes, minutes);
            if (hours > 1)
                return string.Format(OnlineModulesStrings.DiagnosticModeTagTooltip_Hours, hours);
            if (hours == 1)
                return OnlineModulesStrings.DiagnosticModeTagTooltip_Hour;
            return string.Format(OnlineModulesStrings.DiagnosticModeTagTooltip_Seconds, seconds);
        }

        /// <summary>
        /// Returns null when no blocklist is assigned, the id is not in the list, it has no current
        /// version, or no programmed version is known. Otherwise it returns true only when the
        /// versions match, so programmed 3 against current 4 gives false.
        /// </summary>
        private static bool? ResolveBlockListUpdateStatus(List<BlocklistDto> blockLists, Guid? blocklistId, int? programmedBlocklistVersion)
        {
            if (!blocklistId.HasValue)
                return null;

            var blocklist = blockLists.Find(b => b.Id == blocklistId.Value);
            CurrentVersionDto? currentVersion = blocklist?.CurrentVersion;

            if (currentVersion == null || programmedBlocklistVersion == null)
                return null;

            return programmedBlocklistVersion == currentVersion.Version;
        }
    }
}
