/*
 * Keeps the devices page in step with its changing properties: it updates the lock and
 * online-device tab labels, shows the premises filter only for the locks view, attaches context
 * menu items, and requests audit trails for selected locks. Each label update finds its tab with
 * Single, so LockingDeviceViews must hold exactly one entry of each type or it throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.IxneZo.Common;
using JaldaTra.Shared;
using ApplicationException = System.ApplicationException;

namespace dalbeNia.wpf.IxneZo.Devices
{
    public partial class DevicesPageViewModel : PremisesFilterPage
    {
        partial void OnTotalLockCountChanged(int? value)
        {
            // The label shows filtered/total only when the two differ. For example, filtered 3 and
            // total 10 gives "Locks (3/10)", while both at 10 gives "Locks (10)".
            var countString = FilteredLockCount != value ? FilteredLockCount + "/" + value : value.ToString();
            LockingDeviceViews.Single(x => x.Type == DeviceBrowserView.Locks).Name = $"{SharedStrings.Locks} ({countString})";
        }

        partial void OnFilteredLockCountChanged(int? value)
        {
            // The same label as above, built from the other side, with the filtered value placed
            // first.
            var countString = TotalLockCount != value ? value + "/" + TotalLockCount : value.ToString();
            LockingDeviceViews.Single(x => x.Type == DeviceBrowserView.Locks).Name = $"{SharedStrings.Locks} ({countString})";
        }

        partial void OnTotalOnlineDeviceCountChanged(int? value)
        {
            LockingDeviceViews.Single(x => x.Type == DeviceBrowserView.OnlineDevices).Name = $"{CommonStrings.OnlineDevices} ({value})";
        }

        partial void OnCurrentLockingDeviceViewChanged(LockingDeviceSelectionViewModel value)
        {
            IsPremisesFilterVisible = value.Type == DeviceBrowserView.Locks;
            // IsOnlineDevicesViewActive changes only while this page is current, so a view change
            // made elsewhere leaves it unchanged.
            if (CurrentPageId == PageId)
                IsOnlineDevicesViewActive = value.Type == DeviceBrowserView.OnlineDevices;
        }

        partial void OnLocksContextMenuItemsChanged(ObservableCollection<MenuItem> value)
        {
            LocksContextMenu.ItemsSource = value;
        }

        partial void OnSelectedLockIdsChanged(List<Guid> value)
        {
            RequestAuditTrails(value);
        }

        partial void OnOnlineDevicesContextMenuItemsChanged(ObservableCollection<MenuItem> value)
        {
            OnlineDevicesContextMenu.ItemsSource = value;
        }

        partial void OnSelectedOnlineDeviceIdsChanged(List<Guid> value)
        {
            // Only a single selection opens the menu. Empty or multiple selections do nothing.
            if (value.Count != 1) return;
            OpenOnlineDevicesContextMenu(value[0]);
        }
    }
}
