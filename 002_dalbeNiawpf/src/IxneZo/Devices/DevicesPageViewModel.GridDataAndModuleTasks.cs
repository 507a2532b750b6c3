/*
 * Loads one page of locks and one page of online network modules, along with blocklists and
 * per-device details, into the view model's grid state and counts. It then refreshes the overflow
 * button bar and rebuilds the grid rows. The other two methods resolve a network module id for an
 * online device on the loaded page and enqueue a module task, reporting the outcome through a
 * snackbar or an error dialog.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Messages;
using JaldaTra.Application.Locks;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Domain.Blocklists.Get;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Locks.Get;
using JaldaTra.Domain.NetworkModules.Get;
using JaldaTra.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.Devices
{
    public partial class DevicesPageViewModel : PremisesFilterPage
    {
        public async Task LoadGridData()
        {
            // Grid content is cleared before any query runs, so the grid stays empty while the
            // awaits below are pending.
            ClearGridData();

            // Online devices use their own page, page size and search text, sorted ascending, and
            // are not filtered by premises.
            var networkModuleQueryParameters = new NetworkModuleQueryParameters
            {
                Page = OnlineDevicesGridPage,
                PageSize = OnlineDevicesGridPageSize,
                Order = JaldaTra.Shared.OrderBy.Asc,
                Search = NetworkGridSearchText,
            };

            // Locks use the locks-grid paging with both the premise filter and the lock search
            // text.
            var lockQueryParameters = new LockQueryParameters(JaldaTra.Shared.Locks.LockQueryViewFilter.Devices)
            {
                Page = LocksGridPage,
                PageSize = LocksGridPageSize,
                Premises = PremiseIdsFilter,
                Search = GridSearchText,
            };

            // Blocklists are fetched with default query parameters.
            var blocklistResult = await _blocklistsProvider.GetBlocklists(new BlocklistQueryParameters());
            _blockLists = blocklistResult;

            var (totalLockFilterCount, lockList) = await _lockQueries.GetLocksPage(lockQueryParameters);
            // The page of locks is copied into a new list and kept as the current page.
            _currentPageLocks = new List<LockWithDetails>(lockList);

            FilteredLockCount = totalLockFilterCount;

            var (totalNetworkModuleCount, networkModuleList) = await _onlineDeviceQueries.GetNetworkModulesWithCount(networkModuleQueryParameters);

            _currentPageOnlineDevices = networkModuleList;
            OnlineDevices = networkModuleList.ToObservableCollection();
            TotalOnlineDeviceCount = totalNetworkModuleCount;

            // Details for every module on the page are requested concurrently; ToDictionary throws
            // if two results share a SelectedOnlineDeviceId.
            _onlineDeviceDetails = (await Task.WhenAll(networkModuleList.Select(GetOnlineDeviceDetails)))
                .ToDictionary(x => x.SelectedOnlineDeviceId, x => x.Item2);

            // With no premise filter and no search text the filtered count already equals the total, so the second
            // count query is skipped. With a filter, the unfiltered total is fetched separately.
            if (PremiseIdsFilter.Count == 0 && string.IsNullOrEmpty(GridSearchText))
            {
                TotalLockCount = FilteredLockCount;
            }
            else
            {
                TotalLockCount = await _lockQueries.GetLockCount();
            }

            // Runs only after all page data and counts have been assigned.
            await RefreshOverflowButtonBarIsEnabled();

            // Grid rows are rebuilt last, from the same lock page.
            UpdateGridItems(lockList);
        }

        public async Task<Guid> FetchNetworkModuleId(Guid onlineDeviceId)
        {
            // Single throws unless exactly one device on the current page has this id.
            var onlineDevice = OnlineDevices.Single(x => x.Id == onlineDeviceId);
            return await _networkModuleIdResolver.RegisterOnlineDevice(
                            onlineDeviceId,
                            onlineDevice.ProductCode);
        }

        public async Task EnqueueNetworkModuleTask(Guid networkModuleId, 
                                                    JaldaTra.Shared.NetworkModules.NetworkModuleTaskType type,
                                                    string requestSendSucceededMessage,
                                                    string onlineDeviceName)
        {
            try
            {
                // Only the task type is supplied; the three middle arguments are null.
                await _onlineDeviceCommands.SetNetworkModuleTaskAsync(networkModuleId, null, null, null, type);
                // The message is a format string whose {0} placeholder receives the device name.
                var notificationMessage = string.Format(requestSendSucceededMessage, onlineDeviceName);
                Messenger.Send(new ShowSnackbarMessage(notificationMessage, false, TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration)));
            }
            catch (IxneZoRestException ex)
            {
                // Only IxneZoRestException is reported here; any other failure reaches the
                // caller. A missing stack trace is passed as an empty string.
                _messageService.ShowError(ex.ToString(), ex.StackTrace ?? string.Empty);
            }

        }
    }
}
