/*
 * Turns lock records with device details into grid rows, using a list of blocklists to work out
 * whether each lock's device holds the current blocklist version. ToLockGridItem projects each
 * lock and calls private helpers for the status text, the type tag, the feature tags and the
 * blocklist flag. The helpers share no state, so they can run in any order.
 */
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Tags;
using JaldaTra.Application.Locks;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Domain.Blocklists.Get;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using System;
using System.Collections.Generic;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.Devices.Mappers
{
    public static class LockMappers
    {
        public static List<LockGridItem> ToLockGridItem(this List<LockWithDetails> locks, List<BlocklistDto> blockLists)
        {
            // Builds one row per lock, in input order.
            return locks.Select(x => new LockGridItem
            {
                LockId = x.Id,
                Name = x.Name,
                PlacementCode = x.PlacementCode,
                Premise = x.Premise.Name,
                Blocklist = ResolveBlockListUpdateStatus(blockLists, x),
                ProductCode = x.Device.Cylinder,
                SerialNumber = x.Device.SerialNumber,
                SoftwareVersion = x.Device.SoftwareVersion != 0 ? x.Device.SoftwareVersion.ToString() : "-",
                DeviceId = x.Device.Id,
                Type = x.Type,
                Status = ResolveLockBrowserProgrammingStatus(x.DisplayDeviceState.Value, x.InUse, x.Type),
                TypeTag = ResolveTypeTag(x),
                Tags = ResolveTags(x)
            }).ToList();
        }

        private static List<Tag> ResolveTypeTag(LockWithDetails lockWithDetails)
        {
            var tags = new List<Tag>();
            // Six types share the generic Unknown label. A type not listed here falls to default
            // and gets an empty tag list.
            switch (lockWithDetails.Type)
            {
                case LockType.CylinderA1:
                case LockType.CylinderA2:
                case LockType.Unknown:
                case LockType.T90:
                case LockType.F10:
                case LockType.Relay:
                    tags.Add(new Tag(SharedStrings.Unknown, string.Empty, TagType.None));
                break;
                case LockType.Hybrid: tags.Add(new Tag(SharedStrings.Hybrid, string.Empty, TagType.None)); break;
                // The tooltip is formatted from the relay name and the device's cylinder. The
                // cylinder value is null when Device is null.
                case LockType.RelayIp: tags.Add(new Tag(SharedStrings.RelayLockUppercase,string.Format(DevicesStrings.RelayLockTagTooltip, lockWithDetails.RelayName,lockWithDetails.Device?.Cylinder), TagType.Dark)); break;
                case LockType.S50: tags.Add(new Tag(SharedStrings.S50Lock, string.Empty, TagType.None)); break;
                default: break;
            }

            return tags;
        }

        private static List<Tag> ResolveTags(LockWithDetails lockWithDetails)
        {
            var tags = new List<Tag>();
            // The when clause guards only the F10 label, so T90 always gets the high-security tag.
            // F10 gets it only when its device exists and is high security.
            switch (lockWithDetails.Type)
            {
                case LockType.CylinderA1:
                case LockType.CylinderA2:
                case LockType.Unknown:
                case LockType.RelayIp:
                // These four types get the remote unlock tag only when HasRemoteOpen is set.
                // Otherwise their list stays empty.
                if (lockWithDetails.HasRemoteOpen) { tags.Add(new Tag(CommonStrings.RemoteUnlockTag, DevicesStrings.LockCanBeRemotelyUnlocked, TagType.Light)); }
                break;
                case LockType.T90:
                case LockType.F10 when lockWithDetails.Device is not null && lockWithDetails.Device.IsHighSecurity: tags.Add(new Tag(CommonStrings.HighSecurityTag, DevicesStrings.HighSecurityLock, TagType.Light)); break;
                default: break;
            }
            return tags;
        }

        private static string ResolveLockBrowserProgrammingStatus(DisplayDeviceState displayDeviceState, bool isInUse, LockType lockType)
        {
            // A RelayIp lock that is not in use and is connected shows, for example, its state
            // text followed by a space and the relay inactive text. When it is NotConnected, only
            // the plain state text is shown.
            if (lockType == LockType.RelayIp && !isInUse && displayDeviceState != DisplayDeviceState.NotConnected)
            {
                return displayDeviceState.GetStateText() + " " + DevicesStrings.RelayInactive;
            }

            return displayDeviceState.GetStateText();
        }

        private static bool? ResolveBlockListUpdateStatus(List<BlocklistDto> blockLists, LockWithDetails lockData)
        {
            var blockList = blockLists.Find(blockList => blockList.Id == (lockData.Device?.BlocklistId));

            // Null means no matching blocklist was found, so no update status is reported.
            if (blockList is null) return null;

            int? version = lockData.Device?.ProgrammedBlocklistVersion;

            // Gives true only when the programmed version equals the current one. For example,
            // programmed 3 against current 4 gives false.
            if (blockList.CurrentVersion is not null) return version == blockList.CurrentVersion.Version;

            return null;
        }
    }
}
