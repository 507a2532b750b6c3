/*
 * Turns a request time into localized "request sent" text, re-applies localized strings to the
 * device page, and rebuilds its lock and online-device grids. It also picks the lock context menu
 * for the current selection and opens the device-management wizard. UpdateLocalization sets the
 * header, tab, overflow and menu texts, then rebuilds both grids from the cached current-page data
 * on the UI thread. ClearGridData and UpdateGridItems also marshal their collection changes
 * through the dispatcher helper. The selection setters only store ids, and the lock setter also
 * swaps the menu.
 */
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

namespace dalbeNia.wpf.IxneZo.Devices
{
    public partial class DevicesPageViewModel : PremisesFilterPage
    {
        /// <summary>
        /// A time later than now picks a today, tomorrow or later-date message. A past time within
        /// 24 hours uses one format and anything older another. For example, at 22:00 a request for
        /// 01:00 the next day reads as tomorrow. At 10:00, a request from 11:00 yesterday is 23
        /// hours old, so it takes the within-24h text. One from 09:00 yesterday is 25 hours old and
        /// takes the older text.
        /// </summary>
        private static string BuildRequestSentWithTimeStampString(string requestSentText, DateTime requestTime)
        {
            var today = DateTime.Now;
            // ToLocalTime treats an Unspecified kind as UTC and leaves a Local kind unchanged, so
            // callers should pass UTC.
            var requestTimeLocal = requestTime.ToLocalTime();
            var timeStamp = requestTimeLocal.ToString("t", CultureInfo.CurrentUICulture);
            // Any future time falls on today's date or later, so one of the three branches below
            // always returns.
            if (requestTimeLocal > today)
            {
                if (requestTimeLocal.Date == today.Date)
                {
                    return string.Format(DevicesStrings.RequestWillBeHandledToday, requestSentText, timeStamp);
                }
                if (requestTimeLocal.Date == today.Date.AddDays(1))
                {
                    return string.Format(DevicesStrings.RequestWillBeHandledTomorrow, requestSentText, timeStamp);
                }
                if (requestTimeLocal.Date > today.Date.AddDays(1))
                {
                    return string.Format(DevicesStrings.RequestWillBeHandlingFurtherInTheFutureThanTomorrow,
                        requestSentText,
                        requestTimeLocal.ToString("d", CultureInfo.CurrentUICulture), timeStamp);
                }
            }
            // Only past or present times reach this point, so the difference is never negative.
            if ((today - requestTimeLocal).TotalHours < 24)
            {
                return string.Format(DevicesStrings.RequestTimeStampForRequestMadeWithin24h, requestSentText, timeStamp);
            }
            // The older-than-24h text is given only the time of day, not the date.
            return string.Format(DevicesStrings.RequestTimeStampForRequestOlderThan24h, requestSentText,
                requestTimeLocal.ToString("t", CultureInfo.CurrentUICulture));
        }

        public override void UpdateLocalization()
        {
            DevicesPageHeader = CommonStrings.LockingDevices;
            LocksTabButtonText = SharedStrings.Locks;
            OnlineDevicesTabButtonText = CommonStrings.OnlineDevices;
            FilterPremisesButtonText = DevicesStrings.PremiseFilterSubtitle;
            NoGridDataAvailableText = SharedStrings.NoDevicesGridDataText;
            ClearSearchCriteriaHeader = SharedStrings.NoDevicesMatchingSearchCriteria;
            PremisesFilterButtonText = CommonStrings.FilterPremises;

            // Assumes LockingDeviceViews holds at least two entries, locks first and online
            // devices second. Otherwise the indexer throws.
            LockingDeviceViews[0].Name = LocksTabButtonText;
            LockingDeviceViews[1].Name = OnlineDevicesTabButtonText;

            // Overflow items are found by their Name. An item missing from the bar is skipped
            // rather than treated as an error.
            var manageDevicesOverflowButtonItem = 
                OverflowButtonBarItems.FirstOrDefault(x => x.Name == "ManageDevices");
            if (manageDevicesOverflowButtonItem is not null)
            {
                manageDevicesOverflowButtonItem.Content = DevicesStrings.ManageDevices;
            }

            var manageKeyBlockingGroupsOverflowButtonItem =
                OverflowButtonBarItems.FirstOrDefault(x => x.Name == "ManageBlockListGroups");
            if (manageKeyBlockingGroupsOverflowButtonItem is not null)
            {
                manageKeyBlockingGroupsOverflowButtonItem.Content = UserRightStrings.ManageKeyBlockingGroups;
            }

            var programDeviceOverflowButtonItem =
                OverflowButtonBarItems.FirstOrDefault(x => x.Name == "PrepareDevices");
            if (programDeviceOverflowButtonItem is not null)
            {
                programDeviceOverflowButtonItem.Content = DevicesStrings.ProgramDevices;
            }
            
            // Any of these menu items may still be null when this runs, so each header is set only
            // if its item exists.
            if (PropertiesMenuItem is not null)
            {
                PropertiesMenuItem.Header = DevicesStrings.Properties;
            }
            
            if (RequestAuditTrailsForOnlineDeviceMenuItem is not null)
            {
                RequestAuditTrailsForOnlineDeviceMenuItem.Header = SharedStrings.AuditTrails;
            }
            
            if (RequestConnectionTestMenuItem is not null)
            {
                RequestConnectionTestMenuItem.Header = DevicesStrings.ConnectionTest;
            }
            
            if (RequestDeviceSetupRefreshMenuItem is not null)
            {
                RequestDeviceSetupRefreshMenuItem.Header = DevicesStrings.DeviceSetupRefresh;
            }
            
            if (RequestRebootMenuItem is not null)
            {
                RequestRebootMenuItem.Header = DevicesStrings.Reboot;
            }
            
            if (RequestSoftwareUpdateMenuItem is not null)
            {
                RequestSoftwareUpdateMenuItem.Header = DevicesStrings.CheckForUpdates;
            }
            
            if (MarkForClearingMenuItem is not null)
            {
                MarkForClearingMenuItem.Header = DevicesStrings.MarkForClearing;
            }

            if (RequestMainMenuItem is not null)
            {
                RequestMainMenuItem.Header = DevicesStrings.Request;
            }

            // Assumes _s50AndHybridContextMenuItems holds at least three items in this order: read
            // audit trails, request audit trails, clear.
            _s50AndHybridContextMenuItems[0].Header = DialogStrings.ReadAuditTrails;
            _s50AndHybridContextMenuItems[1].Header = DevicesStrings.RequestAuditTrails;
            _s50AndHybridContextMenuItems[2].Header = SharedStrings.Clear;

            // The rebuild is queued and not awaited, so base.UpdateLocalization can run before the
            // grids are refreshed. The inner dispatcher call moves the collection work back onto
            // the UI thread.
            Task.Factory.StartNew(() =>
            {
                _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher, () =>
                {
                    Locks.Clear();
                    OnlineDevicesGridItems.Clear();
                    // New collections are built from the cached page data and assigned in place of
                    // the cleared ones, not filled item by item.
                    OnlineDevicesGridItems = _currentPageOnlineDevices.ToOnlineDeviceGridItem(
                                _blockLists.Data,
                                _onlineDeviceDetails).ToObservableCollection();
                    Locks = _currentPageLocks.ToLockGridItem(
                                _blockLists.Data)
                            .ToObservableCollection();
                });
            });
            base.UpdateLocalization();
        }

        /// <summary>
        /// The page's loader is LoadGridData (DevicesPageViewModel.GridDataAndModuleTasks.cs): it reads the current page of
        /// locks and online devices for the premises filter and search text and fills both grids.
        /// </summary>
        public override Task Refresh() => LoadGridData();

        /// <summary>
        /// If any selected lock shown in the grid is neither S50 nor Hybrid, the relay-lock menu is
        /// used. Otherwise the S50/hybrid menu is used, including for an empty list or ids not in
        /// Locks.
        /// </summary>
        public void SetLockIdsToUseInContextMenu(List<Guid> lockIds)
        {
            SelectedLockIds = lockIds;
            if (Locks.Any(x => lockIds.Contains(x.LockId) && x.Type is not (JaldaTra.Shared.Locks.LockType.S50 or JaldaTra.Shared.Locks.LockType.Hybrid)))
            {
                // A fresh collection is assigned each time, but it holds the same shared MenuItem
                // instances.
                var contextMenuItems = new ObservableCollection<MenuItem>();
                foreach (var item in _relayLocksMenuItems)
                {
                    contextMenuItems.Add(item);
                }
                LocksContextMenuItems = contextMenuItems;
            }
            else
            {
                var contextMenuItems = new ObservableCollection<MenuItem>();
                foreach (var item in _s50AndHybridContextMenuItems)
                {
                    contextMenuItems.Add(item);
                }
                LocksContextMenuItems = contextMenuItems;
            }
        }

        /// <summary>
        /// Only stores the ids. Unlike the lock setter, it leaves the context menu unchanged.
        /// </summary>
        public void SetOnlineDeviceIdsToUseInContextMenu(List<Guid> onlineDeviceIds)
        {
            SelectedOnlineDeviceIds = onlineDeviceIds;
        }

        /// <summary>
        /// Clears the grids and the cached devices on the UI thread.
        /// </summary>
        protected virtual void ClearGridData()
        {
            // Clears the cached page lists as well, so a later localization rebuild produces empty
            // grids until data is loaded again.
            _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher, () =>
            {
                Locks.Clear();
                OnlineDevicesGridItems.Clear();
                _currentPageLocks.Clear();
                _currentPageOnlineDevices.Clear();
            });
        }

        /// <summary>
        /// The lock grid comes from the list passed in, while the online-device grid is rebuilt
        /// from the cached _currentPageOnlineDevices.
        /// </summary>
        protected virtual void UpdateGridItems(List<LockWithDetails> locks)
        {
            _dispatcherHelper.InvokeIfRequired(Application.Current.Dispatcher, () =>
            {
                Locks.Clear();
                OnlineDevicesGridItems.Clear();
                Locks = locks.ToLockGridItem(_blockLists.Data).ToObservableCollection();

                OnlineDevicesGridItems = _currentPageOnlineDevices.ToOnlineDeviceGridItem(
                    _blockLists.Data,
                    _onlineDeviceDetails).ToObservableCollection();
            });
        }

        /// <summary>
        /// RelayCommand generates a ManageDevicesCommand property that binds to this method.
        /// </summary>
        [RelayCommand]
        private void ManageDevices()
        {
            var deviceWizard = _windowLocator.ResolveWindow<ManageDevicesWizard>();
            var manageDevicesWizardViewModel = _viewModelLocator.Resolve<ManageDevicesWizardViewModel>();
            // Removing the handler before adding it keeps exactly one subscription when the
            // locator returns the same view model across calls. Without it, DeviceWizardFinished
            // would run once per earlier opening.
            manageDevicesWizardViewModel.WizardFinished -= DeviceWizardFinished;
            manageDevicesWizardViewModel.WizardFinished += DeviceWizardFinished;
            deviceWizard.DataContext = manageDevicesWizardViewModel;
            // ShowDialog blocks until the wizard window closes.
            deviceWizard.ShowDialog();
        }
    }
}
