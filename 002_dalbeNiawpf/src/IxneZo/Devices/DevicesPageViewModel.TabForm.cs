using System.Windows.Controls;
using CommunityToolkit.Mvvm.Input;
using JaldaTra.Shared;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System;
using dalbeNia.wpf.IxneZo.Devices.Mappers;
using dalbeNia.wpf.IxneZo.Devices.ClearLocksDialog;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Common;
using JaldaTra.Application.Locks;
using System.Linq;
using JaldaTra.Application;
using System.Diagnostics;
using dalbeNia.wpf.IxneZo.Common.Helpers;
using System.Windows;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using NodaTime;

// Moved out of DevicesPageViewModel.LocalizationAndGrid.cs: the members as a tab form of the page had them. They read a
// CurrentViewTab (Data, RefreshDataFunc, ToggleViewTab, ActiveDeviceTab, GridLocks, GridOnlineDevices),
// premises-filter lists (BlockListFilters, LocksBySelectedPremisesFilter, OnlineDevicesBySelectedPremisesFilter,
// LoadPremises), BusyIndicator, PrimaryKeyManager, SydetoUsers and services (_lockService,
// _onlineDeviceService, _currentPageSelectedPremisesIds) that nothing in the project declares. The
// built DevicesPageViewModel.LocalizationAndGrid.cs keeps UpdateLocalization, ClearGridData and UpdateGridItems, less
// their lines on those members, and its Refresh runs LoadGridData (.GridDataAndModuleTasks); the grid search here has its
// twin in FeedFlyoutDataGridText (.SearchAndRequestMenu) over NetworkGridSearchText.
namespace dalbeNia.wpf.IxneZo.Devices
{
    public partial class DevicesPageViewModel : PremisesFilterPage
    {
        public override async Task Refresh()
        {
            // Nothing is fetched while busy, or when communication is unavailable and not
            // initialized.
            if (base.BusyIndicator || PrimaryKeyManager.CantCommunicationAndIsNotInitialized())
            {
                return;
            }
            var refreshLocksTask = await _lockService.GetLocksAsync(_currentPageSelectedPremisesIds);
            if (refreshLocksTask.IsFailure)
            {
                Debug.WriteLine(refreshLocksTask.Error);
            }
            else
            {
                var locks = refreshLocksTask.Value;
                // On failure or a null value the previous locks are kept and the error is only
                // written to debug output, so the grid keeps showing the last good data.
                _currentPageLocks = locks ?? _currentPageLocks;
            }

            var refreshOnlineDevicesResult = await _onlineDeviceService.GetOnlineDevicesAsync(_currentPageSelectedPremisesIds);
            if (refreshOnlineDevicesResult.IsFailure)
            {
                Debug.WriteLine(refreshOnlineDevicesResult.Error);
            }
            else
            {
                _currentPageOnlineDevices = refreshOnlineDevicesResult.Value;
            }

            // Both grids are rebuilt from the cached lists, including any kept after a failed
            // fetch.
            UpdateGridItems(_currentPageLocks);
        }

        [RelayCommand]
        private async Task OnGridSearch(string searchText)
        {
            SearchBoxGridSearchText = searchText;
            // One-element holders receive the filtered results from inside the dispatched lambda.
            var gridLocks = new LinkedList<LockGridItem>?[1];
            var gridOnlineDevices = new LinkedList<OnlineDeviceGridItem>?[1];

            await BusyIndicator.ExecuteInTaskAsync(Task.Run(() => _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher, async () =>
                {
                    var premisesWithUsersPremisesIdsMatchingAccessCode = new List<Guid>();
                    // When the search text is an access code, the premises of users with that
                    // exact code are passed on so locks at those premises also match.
                    if (searchText.IsAccessCodeWithMinLength())
                    {
                        premisesWithUsersPremisesIdsMatchingAccessCode =
                            SydetoUsers.ToUsersGridItem().Where(x => x.AccessCode == searchText)
                                .Select(x => x.PremisesId).ToList();
                    }
                    var currentViewTab = CurrentViewTab;
                    if (currentViewTab.ActiveDeviceTab == LockingDeviceTab.Lock)
                    {
                        // If the tab's data is not a lock sequence, for example null, the full
                        // Locks list is searched instead.
                        var lockItems = currentViewTab.Data as IEnumerable<LockGridItem> ?? Locks;
                        gridLocks[0] = lockItems.Filter(currentViewTab.GridLocks!, searchText, premisesWithUsersPremisesIdsMatchingAccessCode);
                        currentViewTab.Data = gridLocks[0];
                    }
                    else
                    {
                        var onlineDeviceItems = currentViewTab.Data as IEnumerable<OnlineDeviceGridItem> ?? OnlineDevicesGridItems;
                        gridOnlineDevices[0] = onlineDeviceItems.Filter(currentViewTab.GridOnlineDevices!, searchText);
                        currentViewTab.Data = gridOnlineDevices[0];
                    }
                })), _cancellationTokenSource.Token);
        }

        [RelayCommand]
        private async Task OnNetworkGridSearch(string searchText)
        {
            SearchBoxGridSearchText = searchText;
            var onlineDeviceItems = CurrentViewTab.Data as LinkedList<OnlineDeviceGridItem>;
            var matchingOnlineDevices = onlineDeviceItems.Filter(CurrentViewTab.GridOnlineDevices!, searchText);
            CurrentViewTab.Data = matchingOnlineDevices;
        }
    }
}
