/*
 * Holds the devices page's observable state: context menus, their item collections, online device
 * grid rows, lock tasks and selected ids, with the MVVM toolkit generating notifying properties
 * from these fields.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Collections.ObjectModel;

namespace dalbeNia.wpf.IxneZo.Devices
{
	public partial class DevicesPageViewModel : PremisesFilterPage
	{
		#region Partial Fields

		[ObservableProperty] ContextMenu? _locksContextMenu;
		[ObservableProperty] MenuItem? _requestAuditTrailsMenuItem;
		[ObservableProperty] ContextMenu? _onlineDevicesContextMenu;
		[ObservableProperty] MenuItem? _propertiesMenuItem;

		#endregion

		#region Fields

		[ObservableProperty] private ObservableCollection<OnlineDeviceGridItem> _onlineDevicesGridItems;
		[ObservableProperty] private List<LockTasks> _lockTasks;

		/// <summary>
		/// Assigning a new collection also raises change notification for LocksContextMenu; adding
		/// or removing items inside the collection does not.
		/// </summary>
		[NotifyPropertyChangedFor(nameof(LocksContextMenu))]
		[ObservableProperty] private ObservableCollection<MenuItem> _locksContextMenuItems;

		[ObservableProperty] private List<Guid> _selectedLockIds;

		/// <summary>
		/// The same rule applies here for OnlineDevicesContextMenu.
		/// </summary>
		[NotifyPropertyChangedFor(nameof(OnlineDevicesContextMenu))]
		[ObservableProperty] private ObservableCollection<MenuItem> _onlineDevicesContextMenuItems;
		[ObservableProperty] private List<Guid> _selectedOnlineDeviceIds;

		#endregion
	}
}
