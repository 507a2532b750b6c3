/*
 * Writes details of deleted and added devices into a TextBlock and trims a device's network-module
 * sections. Each device list is filtered with shared predicates from DelegateCache, and every
 * match is handed to a writer for its kind. RemoveMissingEntries deletes the sections whose entity
 * IDs match IDs of devices that pass the context's OwnerDiffers predicate.
 */
using System.Collections.Generic;
using System.Linq;
using JaldaTra.Application;

public partial class CylinderLockSync : ScheduleMatcher<ManageDevicesRouteParameters>
{
    private static void RemoveMissingEntries(IReadOnlyList<DeviceInformation> devices, DeviceInformation device)
    {
        var context = new Context { Owner = device };
        // Nothing is changed when the list is null or empty, or when the device has no network
        // module.
        if (devices == null || !devices.Any() || context.Owner.NetworkModuleInformation == null)
            return;

        var otherDeviceIds = devices
            .Where(context.OwnerDiffers)
            .Select(DelegateCache.Instance.GetDeviceId);

        var segments = context.Owner.NetworkModuleInformation.GetSections();
        // Intersect yields each shared ID once, and ToList runs the query fully before the loop
        // calls RemoveAll on the sections.
        var matchingIds = segments
            .Select(DelegateCache.Instance.GetEntityId)
            .Intersect(otherDeviceIds)
            .ToList();

        foreach (var id in matchingIds)
        {
            var holder = new EntryHolder { Expected = id };
            // RemoveAll drops every section that MatchesGuid accepts for this ID in a single pass.
            context.Owner.NetworkModuleInformation.GetSections().RemoveAll(holder.MatchesGuid);
        }
    }

    private static void VisitChildren(ManageDevicesRouteParameters parameters, TextBlock text)
    {
        // Deleted devices are written in three passes, one per predicate, so a device accepted by
        // several predicates is written once per pass.
        foreach (var device in parameters.DeletedDevices.Where(DelegateCache.Instance.IsInputDeviceGroup))
            AddLockDetails(text, device);

        foreach (var device in parameters.DeletedDevices.Where(DelegateCache.Instance.IsUnspecifiedDeviceAlt))
            AddModuleWithLinks(text, device, parameters.UpdatedDevices.Where(DelegateCache.Instance.IsDeviceTypeThreeAlt).ToList());

        foreach (var device in parameters.DeletedDevices.Where(DelegateCache.Instance.IsDeviceTypeThreeSecond))
            AppendOnlineModuleDetails(text, device);
    }

    private static void VisitItems(ManageDevicesRouteParameters parameters, TextBlock text)
    {
        // The order of these three loops sets the order in which added devices appear in the text.
        foreach (var device in parameters.AddedDevices.Where(DelegateCache.Instance.IsSomeDeviceType))
            AppendS50DeviceDetails(text, device);

        foreach (var device in parameters.AddedDevices.Where(DelegateCache.Instance.IsUnspecifiedDeviceThird))
            AddModuleDetails(text, device);

        foreach (var device in parameters.AddedDevices.Where(DelegateCache.Instance.IsDeviceTypeThreeThird))
            AppendOnlineModuleLockDetails(text, device);
    }
}
