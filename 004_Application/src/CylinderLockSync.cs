/*
 * Builds readable summaries of lock devices into a TextBlock, with one entry per device holding
 * labelled rows and nested sub-rows. There are three static builders: one for an S50 or hybrid
 * cylinder lock that is being added, one for an online module that is being added, and one for an
 * online module that is being deleted. Each builder first checks that the type-specific part of
 * DeviceInformation is present. It then adds a top item with a bracketed header run and appends
 * rows in a fixed order. Optional rows are skipped when their source string is null, empty or (in
 * some checks) whitespace.
 */
using JaldaTra.Application.Common;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using System;
using JaldaTra.Application;

public partial class CylinderLockSync : ScheduleMatcher<ManageDevicesRouteParameters>
{
    /// <summary>
    /// Adds one TaskType.Add entry for an S50 or hybrid cylinder, with the optional placement and
    /// extension codes taken from S50DeviceInformation.Primary and Secondary.
    /// </summary>
    private static void AppendS50DeviceDetails(TextBlock block, DeviceInformation source)
    {
        // The title and several rows read S50DeviceInformation, so a missing value stops the
        // method with an exception before anything is added to the block.
        if (source.S50DeviceInformation is null)
            throw new ArgumentNullException(nameof(source.S50DeviceInformation));

        // The title combines the placement code and the device name through LockNameMapper. A null
        // result becomes an empty string, so the item is still created.
        var deviceItem = block.AddItem(LockNameMapper.MapPlacementCodeAndNameToString(source.S50DeviceInformation.Primary, source.Name) ?? "",
            TaskType.Add, null, null, true, false, true, false, true);

        // Any DeviceType other than S50 is labelled Hybrid, and the same text is used for both the
        // header run and the Type row.
        string typeText = source.DeviceType == JaldaTra.Shared.Locks.DeviceType.S50 ? SharedStrings.S50Lock : SharedStrings.Hybrid;

        // S50/Hybrid/Mode-header
        deviceItem.AddStyledRun(new StyledText($"({typeText})", null, null, null));

        //Type
        deviceItem.AddTextItem(SharedStrings.Type, typeText, null, true, false, false);

        // Product code
        if (!string.IsNullOrWhiteSpace(source.ProductCode))
            deviceItem.AddTextItem(SharedStrings.ProductCode, source.ProductCode, null, true, false, false);

        // Placement code (optional)
        if (!string.IsNullOrWhiteSpace(source.S50DeviceInformation.Primary))
            deviceItem.AddTextItem(SharedStrings.PlacementCode, source.S50DeviceInformation.Primary, null, true, false, false);

        // Name of device
        deviceItem.AddTextItem(SharedStrings.Name, source.Name, null, true, false, false);

        // Premises
        deviceItem.AddTextItem(SharedStrings.Premises, source.PremiseName, source.PremiseIcon, true, false, false);

        // Key blocking group
        if (!string.IsNullOrWhiteSpace(source.BlocklistGroupName))
            deviceItem.AddTextItem(SharedStrings.KeyBlockingGroup, source.BlocklistGroupName, null, true, false, false);

        //TimeZone
        deviceItem.AddTextItem(SharedStrings.TimeZone, source.TimeZone, null, true, false, false);

        // Collect audit trails
        if (source.IsCollectAuditTrailsSelected)
            deviceItem.AddTextItem(SharedStrings.Features, SharedStrings.CollectAuditTrails, null, true, false, false);

        // Cyllinder extension (optional)
        if (!string.IsNullOrEmpty(source.S50DeviceInformation.Secondary))
            deviceItem.AddTextItem(SharedStrings.CylinderExtension, source.S50DeviceInformation.Secondary, null, true, false, false);
    }

    /// <summary>
    /// Adds a TaskType.Add entry for an online module, with a nested group listing each relay from
    /// OnlineModuleInformation.GetItems().
    /// </summary>
    private static void AppendOnlineModuleLockDetails(TextBlock block, DeviceInformation source)
    {
        // Every row after the title reads OnlineModuleInformation, so a null value throws before
        // the item is created.
        if (source.OnlineModuleInformation is null)
            throw new ArgumentNullException(nameof(source.OnlineModuleInformation));

        // Unlike the S50 entry, the title is the raw device name, and null becomes an empty
        // string.
        var moduleItem = block.AddItem(source.Name ?? "", TaskType.Add, null, null, true, false, true, false, true);

        // Only a count above one uses the plural text. A module with 1 relay, or with 0, gets the
        // lowercased singular text, so the header reads like "(module text, 1 singular text)".
        string relayText = source.OnlineModuleInformation.GetItems().Count > 1 ? SharedStrings.RelayLocks : SharedStrings.RelayLock.ToLower();

        // Online module, {counter} locks
        moduleItem.AddStyledRun(new StyledText($"({SharedStrings.OnlineModule}, {source.OnlineModuleInformation.GetItems().Count} {relayText})", null, null, null));

        //Type
        moduleItem.AddTextItem(SharedStrings.Type, SharedStrings.OnlineModule, null, true, false, false);

        // Product code
        moduleItem.AddTextItem(SharedStrings.ProductCode, source.ProductCode, null, true, false, false);

        // Name of device
        moduleItem.AddTextItem(SharedStrings.Name, source.Name, null, true, false, false);

        // Premises
        moduleItem.AddTextItem(SharedStrings.Premises, source.PremiseName, source.PremiseIcon, true, false, false);

        // Key blocking group
        if (!string.IsNullOrWhiteSpace(source.BlocklistGroupName))
            moduleItem.AddTextItem(SharedStrings.KeyBlockingGroup, source.BlocklistGroupName, null, true, false, false);

        // TimeZone
        moduleItem.AddTextItem(SharedStrings.TimeZone, source.TimeZone, null, true, false, false);

        // Serial number
        moduleItem.AddTextItem(SharedStrings.SerialNumber, source.OnlineModuleInformation.GetCode(), null, true, false, false);

        // The product code is compared with "N502" ignoring case under the current culture. A
        // match shows the owner's name as the linked network module; any other code shows a
        // software update time instead.
        if (string.Compare(source.ProductCode, "N502", StringComparison.CurrentCultureIgnoreCase) == 0)
        {
            // LinkedNetworkModule
            moduleItem.AddTextItem(SharedStrings.LinkedNetworkModule, source.OnlineModuleInformation.GetOwner().Name, null, true, false, false);
        }
        else
        {
            // Software Update Time
            moduleItem.AddTextItem(SharedStrings.SoftwareUpdateTime, DateTime.Today.AddSeconds(source.OnlineModuleInformation.GetOrder()).ToShortTimeString(), null, true, false, false);
        }

        // Collect audit trails
        if (source.IsCollectAuditTrailsSelected)
            moduleItem.AddTextItem(SharedStrings.Features, SharedStrings.CollectAuditTrails, null, true, false, false);

        // This row has no value of its own and serves as the parent under which each relay's rows
        // are nested.
        var relaysItem = moduleItem.AddTextItem(SharedStrings.Relays, null, null, true, false, false);

        // The using declaration disposes the enumerator when the method returns.
        using var iterator = source.OnlineModuleInformation.GetItems().GetEnumerator();

        while (iterator.MoveNext())
        {
            // Relays are written in the order GetItems returns them.
            var relay = iterator.Current;

            // The relay's row heading is left empty, and its value is the mapped combination of
            // the relay's Code and Label, shown like the S50 title.
            var lockLevelItem = relaysItem.AddTextItem(string.Empty, LockNameMapper.MapPlacementCodeAndNameToString(relay.Code, relay.Label), null, true, false, false);

            // PlacementCode (optional)
            if (!string.IsNullOrEmpty(relay.Code))
                lockLevelItem.AddTextItem(SharedStrings.PlacementCode, relay.Code, null, true, false, false);

            // The relay's Label is shown as its name even when Code was empty and no placement row
            // was added.
            lockLevelItem.AddTextItem(SharedStrings.Name, relay.Label, null, true, false, false);
            // The relay's Note is shown under the Premises label together with the relay's Icon.
            lockLevelItem.AddTextItem(SharedStrings.Premises, relay.Note, relay.Icon, true, false, false);
            // The relay's Id is printed as the unlock duration with a seconds suffix; for example,
            // 5 becomes "5 s".
            lockLevelItem.AddTextItem(SharedStrings.UnlockDuration, $"{relay.Id} s", null, true, false, false);

            // A forced relay gets a Features row reading one feature, with the remote-unlock text
            // nested beneath it as an Add item.
            if (relay.IsForced)
                lockLevelItem.AddTextItem(SharedStrings.Features, $"1 {SharedStrings.Feature.ToLower()}", null, true, false, false)
                    .AddItem(SharedStrings.RelayLockCanBeRemotelyUnlocked, TaskType.Add, null, null, true, false, false, false, false);
        }
    }

    /// <summary>
    /// Builds the TaskType.Delete counterpart of the online module entry. Each row is created with
    /// a null value, and the actual value is attached through AddLabeledText on that row.
    /// </summary>
    private static void AppendOnlineModuleDetails(TextBlock block, DeviceInformation source)
    {
        // The null check guards the later rows, so the null-conditional reads that follow it
        // always find a value.
        if (source.OnlineModuleInformation is null)
            throw new ArgumentNullException(nameof(source.OnlineModuleInformation));

        // This entry is marked TaskType.Delete, whereas the two other builders mark theirs
        // TaskType.Add.
        var moduleItem = block.AddItem(source.Name ?? "", TaskType.Delete, null, null, true, false, true, false, true);

        // The header uses the same singular and plural rule as the add variant.
        string relayText = source.OnlineModuleInformation.GetItems().Count > 1 ? SharedStrings.RelayLocks : SharedStrings.RelayLock.ToLower();

        // Online module, {counter} locks
        moduleItem.AddStyledRun(new StyledText($"({SharedStrings.OnlineModule}, {source.OnlineModuleInformation.GetItems().Count} {relayText})", null, null, null));

        //Type
        moduleItem.AddTextItem(SharedStrings.Type, null, null, true, false, false).AddLabeledText(string.Empty, SharedStrings.NetworkModule, null);

        // Product code
        moduleItem.AddTextItem(SharedStrings.ProductCode, null, null, true, false, false).AddLabeledText(string.Empty, source.ProductCode, null);

        // Name of device
        moduleItem.AddTextItem(SharedStrings.Name, null, null, true, false, false).AddLabeledText(string.Empty, source.Name, null);

        // Premises
        moduleItem.AddTextItem(SharedStrings.Premises, null, null, true, false, false).AddLabeledText(string.Empty, source.PremiseName ?? string.Empty, source.PremiseIcon);

        // Key blocking group
        if (!string.IsNullOrEmpty(source.BlocklistGroupName))
            moduleItem.AddTextItem(SharedStrings.KeyBlockingGroup, null, null, true, false, false).AddLabeledText(string.Empty, source.BlocklistGroupName ?? string.Empty, null);

        // TimeZone
        moduleItem.AddTextItem(SharedStrings.TimeZone, null, null, true, false, false).AddLabeledText(string.Empty, source.TimeZone, null);

        // Serial number
        moduleItem.AddTextItem(SharedStrings.SerialNumber, null, null, true, false, false).AddLabeledText(string.Empty, source.OnlineModuleInformation?.GetCode() ?? string.Empty, null);

        // LinkedNetworkModule
        if (string.Compare(source.ProductCode, "N502", StringComparison.CurrentCultureIgnoreCase) == 0)
            moduleItem.AddTextItem(SharedStrings.LinkedNetworkModule, null, null, true, false, false).AddLabeledText(string.Empty, source.OnlineModuleInformation?.GetOwner().Name ?? string.Empty, null);

        // This variant has no software update time row. Collect audit trails is appended after the
        // relay rows rather than before them.
        for (int i = 0; i < source.OnlineModuleInformation?.GetItems().Count; i++)
        {
            // The list is fetched again by index on each pass instead of through an enumerator.
            var relay = source.OnlineModuleInformation.GetItems()[i];

            // Relays are numbered from one in the row heading, so index 0 is shown as relay lock 1
            // and index 2 as relay lock 3.
            var lockLevelItem = moduleItem.AddTextItem($"{SharedStrings.RelayLock} {i + 1}", null, null, true, false, false);

            // PlacementCode (optional)
            if (!string.IsNullOrEmpty(relay.Code))
                lockLevelItem.AddTextItem(SharedStrings.PlacementCode, null, null, true, false, false).AddLabeledText(string.Empty, relay.Code, null);

            // The name row is always added, even when the placement code row above it was skipped.
            lockLevelItem.AddTextItem(SharedStrings.Name, null, null, true, false, false).AddLabeledText(string.Empty, relay.Label, null);
            // As in the add variant, Note and Icon fill the Premises row.
            lockLevelItem.AddTextItem(SharedStrings.Premises, null, null, true, false, false).AddLabeledText(string.Empty, relay.Note, relay.Icon);
            // Here the Id is written as a bare number, with no seconds suffix.
            lockLevelItem.AddTextItem(SharedStrings.UnlockDuration, null, null, true, false, false).AddLabeledText(string.Empty, relay.Id.ToString(), null);

            // For forced relays, the remote-unlock text is attached with AddStrikethroughPair
            // rather than as a nested Add item.
            if (relay.IsForced)
                lockLevelItem.AddTextItem(SharedStrings.Features, $"1 {SharedStrings.Feature.ToLower()}", null, true, false, false)
                    .AddStrikethroughPair(string.Empty, SharedStrings.RelayLockCanBeRemotelyUnlocked);
        }

        // Collect audit trails
        if (source.IsCollectAuditTrailsSelected)
            moduleItem.AddTextItem(SharedStrings.Features, null, null, true, false, false).AddLabeledText(string.Empty, SharedStrings.CollectAuditTrails, null);
    }
}
