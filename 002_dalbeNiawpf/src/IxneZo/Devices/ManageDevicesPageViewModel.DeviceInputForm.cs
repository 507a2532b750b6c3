/*
 * Keeps the device list page in sync with edits broadcast through the weak-reference messenger.
 * Handlers find the affected device pages, network modules, premises, locks, timetables and
 * blocklist groups by Id and update them in place. Registration hooks each page's delete request
 * and mirrors its network modules into the shared _networkModuleList, which removal messages
 * prune. Timetable and blocklist updates are copied onto every same-Id copy across all pages under
 * static locks from DevicePageViewModel. SerializeInput turns valid items into DeviceInput
 * records, and Dispose unregisters this recipient from the default messenger.
 */
using AutoMapper;


using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;

using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using dalbeNia.wpf.IxneZo.Devices.Manage;
using dalbeNia.wpf.IxneZo.Devices.Messages;

using JaldaTra.Application.Blocklists;
using JaldaTra.Domain.Security;
using JaldaTra.Presentation;
using JaldaTra.Presentation.NodeEditor;

#pragma warning disable IDE0052
namespace dalbeNia.wpf.IxneZo.Devices
{
    public partial class ManageDevicesPageViewModel : WizardListPageBase<ManageDevicePageViewModel, DeviceInformation>, IDisposable
    {
        /// <summary>
        /// Shows a single info dialog if at least one item yields no device from GetDevice; an
        /// empty Items list shows nothing.
        /// </summary>
        private async Task CheckMissingInformation()
        {
            if (Items.Any(x => x.GetDevice() == null))
            {
                await GenericDialogHandler.ShowInfoDialog(DevicesStrings.MissingInformationDialogTitle,
                    DevicesStrings.AccessPointsMissingInformation, UserInterfaceConstants.WizardDialog);
            }
        }

        public override IReadOnlyList<DeviceInput> SerializeInput()
        {
            // Items that fail IsValidItem are dropped, and the result is materialized so callers
            // get a fixed list rather than a query that re-runs.
            return Items.Where(this.IsValidItem).Select(x => x.GetValidatedInput()!).ToList();
        }

        private void HandleUpdatedDeviceMessage(NetworkModuleUpdatedMessage message)
        {
            // Matches on PageId; a message for an unknown page is ignored.
            var device = Items.FirstOrDefault(x => x.PageId == message.PageId);

            device?.HandleUpdatedLegacyNetworkModule(message);
        }

        private void HandleUpdatedNetworkModuleMessage(NetworkModuleChangedMessage message)
        {
            var device = Items.FirstOrDefault(x => x.PageId == message.Id);
            // The message Id is compared with page PageIds above and with module Ids here; the
            // inner lambda's x shadows the outer one. Only the first matching module is updated,
            // after the page handler runs, and the premise filter is then re-applied for that
            // module's linked premise.
            var oldNetworkModule = Items.SelectMany(x => x.NetworkModuleList.Where(x => x.Id == message.Id)).FirstOrDefault();
            device?.HandleUpdatedNetworkModule(message);
            if (oldNetworkModule != null)
            {
                oldNetworkModule.Update(message.NewValues);
                FilterBySelectedPremise(oldNetworkModule.LinkedPremise.Id);
            }
        }

        private void HandleRemovedNetworkModuleMessage(NetworkModuleRemovedMessage message)
        {
            var networkModule = _networkModuleList.FirstOrDefault(x => x.Id == message.Value);
            _networkModuleList.Remove(networkModule);
        }

        private void HandleUpdatedPremiseMessage(PremiseUpdatedMessage message)
        {
            // Only the first premise with the matching Id in PremiseList is updated; a missing
            // premise is a no-op.
            var premise = PremiseList.FirstOrDefault(x => x.Id == message.Value.Id);
            if (premise != null)
            {
                premise.Update(message.Value);
            }
        }

        private void HandleUpdatedLockMessage(LockUpdatedMessage message)
        {
            // Yields each pair of device and closed-and-lock page whose selected lock has the
            // message's Id; pages with no selected lock are skipped by the null-conditional.
            var affectedPages =
                from device in Items
                from cld in device.ClosedAndLockDoorPageList
                where cld.SelectedLock?.Id == message.Value.Id
                select (device, cld);

            foreach (var (device, cld) in affectedPages)
            {
                cld.SelectedLock?.Update(message.Value);
                // When the device's selected page is a ManageDevicePageViewModel with no premise
                // chosen, the lock is taken out of that page's lock list after being updated.
                if (device.SelectedDevicePageViewModel is ManageDevicePageViewModel { SelectedPremise: null })
                {
                    cld.LockList.Remove(cld.SelectedLock);
                }
            }
        }

        private DevicePageViewModel? HandleNetworkModuleUpdated(NetworkModuleUpdatedMessage message)
        {
            // Enumerates this view model itself. An online page also matches when its linked
            // network module Id equals the message PageId, which assumes that module is set;
            // otherwise only a PageId match counts, and null is returned when nothing matches.
            var device = this.FirstOrDefault(x =>
            {
                if (x.SelectedDevicePageViewModel is OnlinePageViewModel onlineDevicePage)
                {
                    if (onlineDevicePage.LinkedNetworkModule!.Id == message.PageId)
                    {
                        return true;
                    }
                }

                return x.PageId == message.PageId;
            });

            return device;
        }

        private void UpdateNetworkModule(NetworkModule networkModule)
        {
            // Every same-Id copy across all pages is updated, not just the first.
            var networkModules = Items.SelectMany(x => x.NetworkModuleList);
            foreach (var device in networkModules)
            {
                if (device.Id == networkModule.Id)
                {
                    device.Update(networkModule);
                }
            }
        }

        private void UpdatePremise(Premise premise)
        {
            // As with network modules, each page holds its own premise copy, so all copies with
            // the Id are updated.
            var premiseList = Items.SelectMany(x => x.PremiseList);
            foreach (var p in premiseList)
            {
                if (p.Id == premise.Id)
                {
                    p.Update(premise);
                }
            }
        }

        private void RegisterDevicePageViewModel(DevicePageViewModel input)
        {
            // Must stay paired with DeregisterDevicePageViewModel, which detaches the same handler
            // and removes the same modules from _networkModuleList.
            input.RequestDeletePageAsync += Input_RequestDeletePageAsync;
            foreach (var networkModule in input.NetworkModuleList)
            {
                _networkModuleList.Add(networkModule);
            }
        }

        private void DeregisterDevicePageViewModel(DevicePageViewModel device)
        {
            device.RequestDeletePageAsync -= Input_RequestDeletePageAsync;

            foreach (var networkModule in device.NetworkModuleList)
            {
                _networkModuleList.Remove(networkModule);
            }
        }

        private void HandleUpdatedTimetableMessage(TimetableUpdatedMessage message)
        {
            var timableIds = message.Value.Id;
            // Keyed by the timetable instances themselves; the value is true when ServerCount is
            // above one, e.g. ServerCount 2 gives multiUsed true, 1 gives false.
            var updatedTimeTables = Items.SelectMany(x => x.TimetableList)
                .Where(x => x.Id == timableIds)
                .ToDictionary(x => x, x => x.ServerCount > 1);

            foreach (var (updattedTimeTable, multiUsed) in updatedTimeTables)
            {
                // Entries are mapped again for each timetable. An empty mapping propagates the
                // timetable to its copies with usedElsewhere true; otherwise the entries are set,
                // with failures sent to OnError, and copies are synced only when multiUsed.
                var updateDtos = Mapper.Map<List<Timetable>>(message.Value.Entries);
                if (updateDtos.Count == 0)
                {
                    AddSharedTimeTables(updattedTimeTable, true);
                }
                else
                {
                    updattedTimeTable.SetTimetableEntries(updateDtos).IgnoreExceptions(OnError);
                    if (multiUsed)
                    {
                        AddSharedTimeTables(updattedTimeTable, multiUsed);
                    }
                }
            }
        }

        private void HandleUpdatedBlocklistGroupMessage(BlocklistGroupUpdatedMessage message)
        {
            // Mapped once, then applied to each matching group, and each match pushes its entries
            // to all same-Id groups.
            var update = Mapper.Map<BlocklistGroup>(message.Value);
            var blocklistGroups = Items.SelectMany(x => x.BlocklistGroupList);
            foreach (var g in blocklistGroups)
            {
                if (g.Id == message.Value.Id)
                {
                    g.Update(update);
                    AddSharedBlocklistGroups(g);
                }
            }
        }

        private void AddSharedBlocklistGroups(BlocklistGroup update)
        {
            // The static lock is held until the method returns. Entry Ids are sorted ascending,
            // e.g. 7, 3, 5 becomes 3, 5, 7, and both deferred queries run inside the loop while
            // locked.
            using var @lock = DevicePageViewModel.DevicePageBlocklistLock.Enter();
            var sameGroups = Items.SelectMany(x => x.BlocklistGroupList)
                .Where(x => x.Id == update.Id);
            var sameEntries = update.Entries.Select(x => x.Id).OrderBy(x => x);
            foreach (var group in sameGroups)
            {
                group.SetValues(sameEntries, Items);
            }
        }

        private void AddSharedTimeTables(Timetable updattedTimeTable, bool usedElsewhere)
        {
            // Copies values, ServerCount and UsedElsewhere onto every timetable with the same Id,
            // the source instance included.
            using var @lock = DevicePageViewModel.DevicePageTimetableLock.Enter();
            var sameTiemtables = Items.SelectMany(x => x.TimetableList)
                .Where(x => x.Id == updattedTimeTable.Id);

            foreach (var timetable in sameTiemtables)
            {
                timetable.SetValues(updattedTimeTable, Items);
                timetable.ServerCount = updattedTimeTable.ServerCount;
                timetable.UsedElsewhere = usedElsewhere;
            }
        }

        private void Input_RequestDeletePageAsync(object? sender, DeletePageEventArgs e)
        {
            // If AffectedPages already holds an entry with the requesting page's PageId that is
            // not the requesting page, that entry is replaced in place; if none is found, the list
            // is left unchanged.
            var page = e.AffectedPages.FirstOrDefault(x => x.PageId == e.RequestingPage.PageId) ??
                       e.RequestingPage;

            if (page != e.RequestingPage)
            {
                var index = e.AffectedPages.IndexOf(page);
                e.AffectedPages[index] = e.RequestingPage;
            }
        }

        private void OnError(Exception exception)
        {
            // Each call creates and disposes its own file logger, writing the message there and to
            // the console.
            Guard.NotNull(exception);
            using var logger = ApplicationFileLogger.Create();
            logger.LogError($"Cannot Execute: {exception.Message}");
            Console.WriteLine($@"Cannot Execute: {exception.Message}");
        }

        public void Dispose()
        {
            // Eleven registrations are removed for this recipient; Dispose must run for these
            // handlers to stop receiving messages.
            WeakReferenceMessenger.Default.Unregister<DevicePageViewModel>(this);
            WeakReferenceMessenger.Default.Unregister<NetworkModuleSelectionViewModel>(this);
            WeakReferenceMessenger.Default.Unregister<NetworkModuleChangedMessage>(this);
            WeakReferenceMessenger.Default.Unregister<NetworkModuleUpdatedMessage>(this);
            WeakReferenceMessenger.Default.Unregister<NetworkModuleRemovedMessage>(this);
            WeakReferenceMessenger.Default.Unregister<DeviceUpdatedMessage>(this);
            WeakReferenceMessenger.Default.Unregister<PremiseUpdatedMessage>(this);
            WeakReferenceMessenger.Default.Unregister<LockUpdatedMessage>(this);
            WeakReferenceMessenger.Default.Unregister<TimetableUpdatedMessage>(this);
            WeakReferenceMessenger.Default.Unregister<BlocklistGroupUpdatedMessage>(this);
            WeakReferenceMessenger.Default.Unregister<LegacyNetworkModuleSelectionViewModel>(this);
        }
    }
}
