/*
 * Compares the current and previous blocklist-group parameters to describe and then carry out
 * group changes. FindMatches renders added, edited and deleted groups as text blocks on the
 * inherited Primary. Resolve queues deferred async tasks on Secondary in sections: create, rename,
 * device updates, then delete. Added, kept and deleted groups are found with Except and Intersect,
 * so they depend on how LockGroup defines equality. Device changes go through LockDeviceAsync,
 * which sends each device to the lock service or the network module client depending on its type.
 */
using JaldaTra.Application.Common;
using JaldaTra.Application.Common.Tasks;
using JaldaTra.Application.WizardRouteWorkers.BlocklistGroups;
using JaldaTra.Domain.Blocklists;
using JaldaTra.Domain.Common;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JaldaTra.Application;

/// <summary>
/// Overrides the two ScheduleMatcher entry points: FindMatches builds the change summary and
/// Resolve returns the task provider that applies it.
/// </summary>
public class ManageBlocklistGroupsWorkflow : ScheduleMatcher<ManageBlocklistGroupParameters>
{
    /// <summary>
    /// Services used only by the deferred tasks: blocklist create, rename and delete, and
    /// per-device reassignment for locks and online modules.
    /// </summary>
    private readonly IBlocklistsProvider blocklistsProvider;
    private readonly ILockRepository lockRepository;
    private readonly ILockCommandService lockCommandService;
    private readonly INetworkModuleClient networkModuleClient;
    private readonly ILockDisplayService lockDisplayService;

    public ManageBlocklistGroupsWorkflow(
        IBlocklistsProvider blocklistsProvider,
        ILockRepository lockRepository,
        ILockCommandService lockCommandService,
        INetworkModuleClient networkModuleClient,
        ILockDisplayService lockDisplayService)
    {
        this.blocklistsProvider = blocklistsProvider;
        this.lockRepository = lockRepository;
        this.lockCommandService = lockCommandService;
        this.networkModuleClient = networkModuleClient;
        this.lockDisplayService = lockDisplayService;
    }

    /// <summary>
    /// Adds one item per group, tagged with taskType. For Delete the name is struck through,
    /// otherwise it is medium weight. With more than one member, a Devices header shows the count
    /// and one child per device. With exactly one member, a single Device line is added. With zero
    /// members, no device lines are added. Example: a three-member group under Add gets
    /// DevicesWithCount formatted with 3 and three child items.
    /// </summary>
    private static void AddGroupItems(List<LockGroup> groups, TextBlock parent, TaskType taskType)
    {
        foreach (LockGroup group in groups)
        {
            TextBlock groupItem = parent.AddItem(group.Name, taskType, null, null, true, false, true, false, false);
            TextBlock nameItem = groupItem.AddTextItem(SharedStrings.Name, null, null, true, false, false);
            StyledText name = taskType == TaskType.Delete
                ? StyledTextFactory.CreateStrikethrough(group.Name)
                : StyledTextFactory.CreateMedium(group.Name);
            nameItem.AddStyledRun(name);

            int deviceCount = group.Members.Count;
            if (deviceCount > 1)
            {
                TextBlock devicesItem = groupItem.AddTextItem(SharedStrings.Devices, null, null, true, false, false);
                devicesItem.AddStyledRun(StyledTextFactory.CreateMedium(string.Format(SharedStrings.DevicesWithCount, (object)deviceCount)));
                foreach (DeviceLock device in group.Members)
                {
                    // Deleted groups show each device as labeled text with an empty label, not as
                    // a plain item.
                    if (taskType != TaskType.Delete)
                    {
                        devicesItem.AddItem(device.Name, taskType, null, null, true, false, false, false, false);
                    }
                    else
                    {
                        devicesItem.AddItem(string.Empty, taskType, null, null, true, false, false, false, false)
                            .AddLabeledText(string.Empty, device.Name, null);
                    }
                }
            }
            else if (deviceCount != 0)
            {
                // A single device outside Delete is shown as two styled runs: the count text plus
                // a space, then the device name.
                if (taskType != TaskType.Delete)
                {
                    TextBlock deviceItem = groupItem.AddTextItem(SharedStrings.Device, null, null, false, false, false);
                    deviceItem.AddStyledRun(StyledTextFactory.CreateMedium(SharedStrings.DeviceWithCount + " "));
                    deviceItem.AddStyledRun(StyledTextFactory.CreateMedium(group.Members.First().Name));
                }
                else
                {
                    groupItem.AddTextItem(SharedStrings.Device, null, null, true, false, false)
                        .AddLabeledText(string.Empty, group.Members.First().Name, null);
                }
            }
        }
    }

    /// <summary>
    /// Returns an empty list when there is no previous state, so on a first run nothing counts as
    /// added. Otherwise it returns groups in current that are not in previous.
    /// </summary>
    private static List<LockGroup> GetAddedGroups(ManageBlocklistGroupParameters current, ManageBlocklistGroupParameters previous)
    {
        if (previous?.BlocklistGroups == null)
        {
            return new List<LockGroup>();
        }

        return current.BlocklistGroups.Except(previous.BlocklistGroups).ToList();
    }

    /// <summary>
    /// Adds one Edit item per pair, where First is the current group and Second is the previous
    /// one. A rename shows the new and old names as labeled text. Device changes list added devices
    /// underlined, then kept devices as plain items, then removed devices struck through. The
    /// parent is passed by ref but never reassigned.
    /// </summary>
    private static void AddEditedGroups(IEnumerable<Pair<LockGroup>> pairs, ref TextBlock parent)
    {
        foreach (Pair<LockGroup> pair in pairs)
        {
            LockGroup group = pair.First;
            LockGroup previousGroup = pair.Second;
            TextBlock groupItem = parent.AddItem(group.Name, TaskType.Edit, null, null, true, false, true, false, false);

            if (!group.Name.Equals(previousGroup.Name))
            {
                groupItem.AddTextItem(SharedStrings.Name, null, null, true, false, false)
                    .AddLabeledText(group.Name, previousGroup.Name, null);
            }

            // Groups whose member ids match get only the name line, if any.
            if (!LockGroupComparer.HasDifferentIds(group.Members, previousGroup.Members))
            {
                continue;
            }

            List<DeviceLock> removedDevices = previousGroup.Members.Except(group.Members).ToList();
            List<DeviceLock> keptDevices = previousGroup.Members.Intersect(group.Members).ToList();
            List<DeviceLock> addedDevices = group.Members.Except(previousGroup.Members).ToList();

            // HasDifferentIds and DeviceLock equality can disagree, so when Except finds no added
            // or removed devices, no device section is added.
            if (addedDevices.Count == 0 && removedDevices.Count == 0)
            {
                continue;
            }

            TextBlock devicesItem = groupItem.AddTextItem(SharedStrings.Devices ?? "", null, null, true, false, false);
            int deviceCount = group.Members.Count;
            int previousDeviceCount = previousGroup.Members.Count;
            // With an equal count the count is shown once. Otherwise new and old counts are
            // paired. Example: 2 members before and 3 now gives DevicesWithCount formatted with 3,
            // labeled against 2.
            if (previousDeviceCount == deviceCount)
            {
                devicesItem.AddStyledRun(StyledTextFactory.CreateMedium(string.Format(SharedStrings.DevicesWithCount, (object)deviceCount)));
            }
            else
            {
                devicesItem.AddLabeledText(
                    string.Format(SharedStrings.DevicesWithCount, (object)deviceCount),
                    string.Format(SharedStrings.DevicesWithCount, (object)previousDeviceCount),
                    null);
            }

            foreach (DeviceLock device in addedDevices)
            {
                devicesItem.AddTextItem(string.Empty, null, null, true, false, false)
                    .AddStyledRun(StyledTextFactory.CreateUnderlined(device.Name));
            }

            foreach (DeviceLock device in keptDevices)
            {
                devicesItem.AddItem(device.Name, TaskType.Default, null, null, true, false, false, false, false);
            }

            foreach (DeviceLock device in removedDevices)
            {
                devicesItem.AddTextItem(string.Empty, null, null, true, false, false)
                    .AddStyledRun(StyledTextFactory.CreateStrikethrough(device.Name));
            }
        }
    }

    /// <summary>
    /// All three kinds of change go under one KeyBlockingGroup block, in the order added, edited,
    /// deleted. TakePendingBlocks then returns what was collected on Primary.
    /// </summary>
    public override List<TextBlock> FindMatches(ManageBlocklistGroupParameters current, ManageBlocklistGroupParameters previous)
    {
        TextBlock block = Primary.AddBlock(SharedStrings.KeyBlockingGroup);
        AddGroupItems(GetAddedGroups(current, previous), block, TaskType.Add);
        AddEditedGroups(GetEditedPairs(current, previous), ref block);
        AddGroupItems(GetDeletedGroups(current, previous), block, TaskType.Delete);
        return Primary.TakePendingBlocks();
    }

    /// <summary>
    /// Collects the change sets once; the queued lambdas capture these lists. A section is added
    /// only when its condition holds. Create comes before device saving because
    /// CreateBlocklistsAsync writes the new Id into the same LockGroup objects that
    /// SaveGroupDevicesAsync later reads. Delete comes after the devices of deleted groups are
    /// cleared.
    /// </summary>
    public override IItemProvider Resolve(ManageBlocklistGroupParameters current, ManageBlocklistGroupParameters previous)
    {
        List<LockGroup> addedGroups = GetAddedGroups(current, previous);
        List<Pair<LockGroup>> updatedGroupPairs = GetRenamedPairs(current, previous).ToList();
        List<Pair<LockGroup>> editedGroupPairs = GetDeviceChangedPairs(current, previous).ToList();
        List<LockGroup> deletedGroups = GetDeletedGroups(current, previous);

        if (addedGroups.Count > 0)
        {
            Secondary.AddSection(SharedStrings.AddingKeyBlockingGroups, false, false)
                .Add(() => CreateBlocklistsAsync(addedGroups), 0);
        }

        // The pairs are already filtered by HasDifferentName, and the section is added only if at
        // least one pair's name strings differ.
        if (updatedGroupPairs.Any(pair => pair.First.Name != pair.Second.Name))
        {
            Secondary.AddSection(SharedStrings.RenamingKeyBlockingGroups, false, false)
                .Add(() => RenameGroupsAsync(updatedGroupPairs), 0);
        }

        // One device section is created if any change touches devices. Inside it, each task is
        // added when its own list is non-empty, so added groups without members can still get a
        // save task that simply loops over nothing.
        if (addedGroups.Any(group => group.Members.Any())
            || editedGroupPairs.Any()
            || deletedGroups.Any(group => group.Members.Any())
            || current.UnassignedDevices.Any())
        {
            Workflow workflow = Secondary.AddSection(SharedStrings.UpdatingKeyBlockingGroupDevices, false, false);

            if (addedGroups.Any())
            {
                workflow.Add(() => SaveGroupDevicesAsync(addedGroups), 0);
            }

            if (editedGroupPairs.Any())
            {
                workflow.Add(() => UpdateGroupDevicesAsync(editedGroupPairs), 0);
            }

            if (deletedGroups.Any())
            {
                workflow.Add(() => ClearGroupDevicesAsync(deletedGroups), 0);
            }

            if (current.UnassignedDevices.Any())
            {
                // Unassigned devices are reassigned with a null group id.
                workflow.Add(() => UnassignDevicesAsync(current.UnassignedDevices), 0);
            }
        }

        if (deletedGroups.Any())
        {
            Secondary.AddSection(SharedStrings.DeletingKeyBlockingGroups, false, false)
                .Add(() => DeleteBlocklistsAsync(deletedGroups), 0);
        }

        return Secondary;
    }

    /// <summary>
    /// A null previous makes the ?. chain yield null, which becomes an empty list. Otherwise the
    /// result is the previous groups missing from current.
    /// </summary>
    private List<LockGroup> GetDeletedGroups(ManageBlocklistGroupParameters current, ManageBlocklistGroupParameters previous)
    {
        List<LockGroup> deletedGroups = previous?.BlocklistGroups.Except(current.BlocklistGroups).ToList();
        return deletedGroups ?? new List<LockGroup>();
    }

    /// <summary>
    /// Pairs each kept current group with the equal instance from previous, keeping only pairs
    /// whose member ids differ. This feeds device updates in Resolve.
    /// </summary>
    private IEnumerable<Pair<LockGroup>> GetDeviceChangedPairs(ManageBlocklistGroupParameters current, ManageBlocklistGroupParameters previous)
    {
        if (previous?.BlocklistGroups == null)
        {
            return Array.Empty<Pair<LockGroup>>();
        }

        return current.BlocklistGroups
            .Intersect(previous.BlocklistGroups)
            .Select(group => new Pair<LockGroup>(group, previous.BlocklistGroups.First(other => other.Equals(group))))
            .Where(pair => LockGroupComparer.HasDifferentIds(pair.First.Members, pair.Second.Members))
            .ToList();
    }

    /// <summary>
    /// Same pairing, filtered by HasChanged. Only FindMatches uses it for the displayed edits.
    /// </summary>
    private IEnumerable<Pair<LockGroup>> GetEditedPairs(ManageBlocklistGroupParameters current, ManageBlocklistGroupParameters previous)
    {
        if (previous?.BlocklistGroups == null)
        {
            return Array.Empty<Pair<LockGroup>>();
        }

        return current.BlocklistGroups
            .Intersect(previous.BlocklistGroups)
            .Select(group => new Pair<LockGroup>(group, previous.BlocklistGroups.First(other => other.Equals(group))))
            .Where(pair => LockGroupComparer.HasChanged(pair.First, pair.Second))
            .ToList();
    }

    /// <summary>
    /// Same pairing, filtered by HasDifferentName, for the rename section.
    /// </summary>
    private IEnumerable<Pair<LockGroup>> GetRenamedPairs(ManageBlocklistGroupParameters current, ManageBlocklistGroupParameters previous)
    {
        if (previous?.BlocklistGroups == null)
        {
            return Array.Empty<Pair<LockGroup>>();
        }

        return current.BlocklistGroups
            .Intersect(previous.BlocklistGroups)
            .Select(group => new Pair<LockGroup>(group, previous.BlocklistGroups.First(other => other.Equals(group))))
            .Where(pair => LockGroupComparer.HasDifferentName(pair.First, pair.Second))
            .ToList();
    }

    /// <summary>
    /// Assigns members to group.Id, which must already have been set by CreateBlocklistsAsync.
    /// </summary>
    private async Task SaveGroupDevicesAsync(List<LockGroup> groups)
    {
        foreach (LockGroup group in groups)
        {
            await AssignDevicesAsync(group.Members, group.Id);
        }
    }

    /// <summary>
    /// Creates one blocklist per group in sequence and stores the returned Id on the group object
    /// itself.
    /// </summary>
    private async Task CreateBlocklistsAsync(List<LockGroup> groups)
    {
        foreach (LockGroup group in groups)
        {
            PersistedEntity entity = await blocklistsProvider.CreateBlocklist(group.Name);
            group.Id = entity.Id;
        }
    }

    /// <summary>
    /// Re-checks each pair's names, so only groups whose name strings differ are sent to the
    /// provider.
    /// </summary>
    private async Task RenameGroupsAsync(IEnumerable<Pair<LockGroup>> pairs)
    {
        foreach (Pair<LockGroup> pair in pairs)
        {
            if (pair.First.Name != pair.Second.Name)
            {
                await UpdateBlocklistAsync(pair.First);
            }
        }
    }

    private async Task UpdateGroupDevicesAsync(IEnumerable<Pair<LockGroup>> pairs)
    {
        foreach (Pair<LockGroup> pair in pairs)
        {
            await SyncGroupDevicesAsync(pair.First, pair.Second);
        }
    }

    /// <summary>
    /// Devices are processed one at a time; each await finishes before the next device starts.
    /// </summary>
    private async Task AssignDevicesAsync(ICollection<DeviceLock> devices, Guid groupId)
    {
        foreach (DeviceLock device in devices)
        {
            await LockDeviceAsync(device, groupId);
        }
    }

    private async Task UnassignDevicesAsync(ICollection<DeviceLock> devices)
    {
        foreach (DeviceLock device in devices)
        {
            await LockDeviceAsync(device, null);
        }
    }

    /// <summary>
    /// Reloads the lock and sends every stored field back unchanged except the blocklist group id.
    /// A lock that is not found is skipped without a call.
    /// </summary>
    private async Task UpdateLockBlocklistAsync(Guid deviceId, Guid? groupId)
    {
        LockedDevice lockedDevice = await lockRepository.GetLockById(deviceId);
        if (lockedDevice != null)
        {
            await lockCommandService.UpdateLock(
                lockedDevice.DeviceId,
                lockedDevice.Label,
                lockedDevice.Cylinder,
                lockedDevice.TimeZoneId,
                lockedDevice.Premise.Id,
                groupId,
                lockedDevice.Description,
                lockedDevice.CylinderExtension,
                lockedDevice.IsVisible);
        }
    }

    /// <summary>
    /// Reads the module's display snapshot and resends its fields with only the group id replaced.
    /// </summary>
    private async Task UpdateNetworkModuleBlocklistAsync(Guid deviceId, Guid? groupId)
    {
        OnlineModuleSnapshot device = await lockDisplayService.GetDeviceDisplayInfo(deviceId);
        await networkModuleClient.UpdateOnlineModuleAsync(
            device.Identifier,
            device.Schedule.Id,
            device.Location,
            device.Description,
            device.DeviceName,
            device.Label,
            groupId);
    }

    /// <summary>
    /// Locks to group.Id only the members present now but absent before. Devices that left the
    /// group get no call from this method. A null previous group treats every member as new.
    /// </summary>
    private async Task SyncGroupDevicesAsync(LockGroup group, LockGroup previousGroup)
    {
        List<DeviceLock> members = group.Members;
        List<DeviceLock> previousMembers = previousGroup?.Members ?? new List<DeviceLock>();
        foreach (DeviceLock device in members.Except(previousMembers))
        {
            await LockDeviceAsync(device, group.Id);
        }
    }

    /// <summary>
    /// S50 devices go through the lock command service and Online devices through the network
    /// module client. Any other device type gets no call.
    /// </summary>
    private async Task LockDeviceAsync(DeviceLock device, Guid? groupId)
    {
        LockDeviceType deviceType = device.DeviceType;
        if (deviceType == LockDeviceType.S50)
        {
            await UpdateLockBlocklistAsync(device.Id, groupId);
        }
        else if (deviceType == LockDeviceType.Online)
        {
            await UpdateNetworkModuleBlocklistAsync(device.Id, groupId);
        }
    }

    /// <summary>
    /// Unassigns every member of each deleted group, before DeleteBlocklistsAsync runs in its later
    /// section.
    /// </summary>
    private async Task ClearGroupDevicesAsync(List<LockGroup> groups)
    {
        foreach (LockGroup group in groups)
        {
            await UnassignDevicesAsync(group.Members);
        }
    }

    /// <summary>
    /// Deletes each group's blocklist by its Id, one at a time.
    /// </summary>
    private async Task DeleteBlocklistsAsync(List<LockGroup> groups)
    {
        foreach (LockGroup group in groups)
        {
            await blocklistsProvider.DeleteBlocklist(group.Id);
        }
    }

    /// <summary>
    /// Sends the group's current name under its existing Id.
    /// </summary>
    private async Task UpdateBlocklistAsync(LockGroup group)
    {
        await blocklistsProvider.UpdateBlocklist(group.Id, group.Name);
    }
}
