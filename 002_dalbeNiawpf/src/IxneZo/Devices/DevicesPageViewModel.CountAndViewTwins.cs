/*
 * Holds the devices page's observable state: lock and online-device counts, the selected device
 * view and its choices, the grid collections with their paging, and two visibility flags derived
 * from the selected view.
 */
#pragma warning disable CS8618 // Non-nullable field must contain a non-null value when exiting constructor.
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace dalbeNia.wpf.IxneZo.Devices
{
    public partial class DevicesPageViewModel : PremisesFilterPage
    {
        [ObservableProperty] int? _totalLockCount;
        [ObservableProperty] int? _filteredLockCount;
        [ObservableProperty] int? _totalOnlineDeviceCount;

        /// <summary>
        /// Both visibility properties are computed from this field without their own backing
        /// fields, so changing it must raise their change notifications too.
        /// </summary>
        [NotifyPropertyChangedFor(nameof(IsOnlineDevicesVisible))]
        [NotifyPropertyChangedFor(nameof(IsLockGridVisible))]
        [ObservableProperty] LockingDeviceSelectionViewModel _currentLockingDeviceView;

        [ObservableProperty] List<LockingDeviceSelectionViewModel> _lockingDeviceViews;
        [ObservableProperty] ObservableCollection<LockGridItem> _locks;
        [ObservableProperty] ObservableCollection<OnlineDevice> _onlineDevices;
        
        [ObservableProperty] int _onlineDevicesGridPage;
        [ObservableProperty] int _onlineDevicesGridPageSize;

        [ObservableProperty] int _locksGridPage;
        [ObservableProperty] int _locksGridPageSize;

        /// <summary>
        /// With no view selected, the identifier is null, so the lock grid shows and the
        /// online-devices grid stays hidden.
        /// </summary>
        public bool IsLockGridVisible => CurrentLockingDeviceView?.Identifier != DeviceSelectionUtil.IMPORTED_ACCESS_KEYS;
        public bool IsOnlineDevicesVisible => CurrentLockingDeviceView?.Identifier == DeviceSelectionUtil.ONLINE;
    }
}
