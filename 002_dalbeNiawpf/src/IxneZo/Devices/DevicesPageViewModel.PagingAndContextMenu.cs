/*
 * Paging commands for the locks grid and the online devices grid store the new page or page size
 * in view-model properties and then call Refresh. The other commands open modal windows: the
 * device programming window and the blocklist groups wizard. InitializeOnlineDevicesContextMenu
 * builds the right-click menu for the online devices grid, where each command acts on whichever
 * devices are selected when it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Diagnostics;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;
using JaldaTra.Application.Common;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Devices;

public partial class DevicesPageViewModel : PremisesFilterPage
{
	[RelayCommand]
	private async Task ProgramDevices()
	{
		await OpenProgramWindow();
	}

	[RelayCommand]
	private void ManageBlockListGroups()
	{
		// The window and its view model are resolved separately, then joined through DataContext
		// before the dialog is shown.
		ManageBlocklistGroupsWizard val = _windowLocator.ResolveWindow<ManageBlocklistGroupsWizard>();
		IxneZoWizardViewModelBase<ManageBlocklistGroupsRoute> dataContext = _viewModelLocator.Resolve<IxneZoWizardViewModelBase<ManageBlocklistGroupsRoute>>(Array.Empty<object>());
		// UserGuide is set before the view model is attached to the window.
		dataContext.UserGuide = UserInterfaceConstants.ManagerKeyBlockingGroupsWizard;
		val.DataContext = dataContext;
		// ShowDialog is modal in WPF, so this method does not return until the wizard closes.
		val.ShowDialog();
	}

	/// <summary>
	/// Has the EventHandler signature so it can be attached to an event; it ignores sender and args
	/// and only calls Refresh.
	/// </summary>
	private void DeviceWizardFinished(object sender, EventArgs e)
	{
		Refresh();
	}

	[RelayCommand]
	private void LocksPageChanged(int page)
	{
		LocksGridPage = page;
		Refresh();
	}

	[RelayCommand]
	private void LocksPageSizeChanged(int pageSize)
	{
		LocksGridPageSize = pageSize;
		Refresh();
	}

	/// <summary>
	/// Both values are set before a single Refresh, so a change to page 3 with 50 rows triggers one
	/// reload instead of the two that calling the separate page and size commands would cause.
	/// </summary>
	[RelayCommand]
	private void LocksPageAndPageSizeChanged(PageAndPageSizeChanged changed)
	{
		LocksGridPage = changed.Page;
		LocksGridPageSize = changed.PageSize;
		Refresh();
	}

	[RelayCommand]
	private void OnlineDevicesPageChanged(int page)
	{
		OnlineDevicesGridPage = page;
		Refresh();
	}

	[RelayCommand]
	private void OnlineDevicesPageSizeChanged(int pageSize)
	{
		OnlineDevicesGridPageSize = pageSize;
		Refresh();
	}

	[RelayCommand]
	private void OnlineDevicesPageAndPageSizeChanged(PageAndPageSizeChanged changed)
	{
		OnlineDevicesGridPage = changed.Page;
		OnlineDevicesGridPageSize = changed.PageSize;
		Refresh();
	}

	private async Task SendRequestAuditTrails(List<Guid> lockIds)
	{
		// The audit-trail tasks are created first; the read dialog then opens for them.
		await CreateAuditTrailTasks(lockIds);
		await OpenReadAuditTrailWindow();
	}

	/// <summary>
	/// Each command lambda reads SelectedOnlineDeviceIds only when it executes, so selection
	/// changes made after this menu is built are still used.
	/// </summary>
	private void InitializeOnlineDevicesContextMenu()
	{
		PropertiesMenuItem = new MenuItem
		{
			Header = DevicesStrings.Properties,
			Command = new AsyncRelayCommand(OpenOnlineDevicePropertiesWindow)
		};
		// Starts collapsed like the other request items; something else must make it visible.
		RequestAuditTrailsForOnlineDeviceMenuItem = new MenuItem
		{
			Header = SharedStrings.AuditTrails,
			Visibility = Visibility.Collapsed,
			Command = new AsyncRelayCommand(async () => await RunSendNetworkModuleAuditTrails(SelectedOnlineDeviceIds))
		};
		RequestConnectionTestMenuItem = new MenuItem
		{
			Header = DevicesStrings.ConnectionTest,
			Visibility = Visibility.Collapsed,
			Command = new AsyncRelayCommand(async () => await RunSendNetworkModuleRequestConnectionTest(SelectedOnlineDeviceIds))
		};
		RequestDeviceSetupRefreshMenuItem = new MenuItem
		{
			Header = DevicesStrings.DeviceSetupRefresh,
			Visibility = Visibility.Collapsed,
			Command = new AsyncRelayCommand(async () => await RequestDeviceSetupRefresh(SelectedOnlineDeviceIds))
		};
		RequestRebootMenuItem = new MenuItem
		{
			Header = DevicesStrings.Reboot,
			Visibility = Visibility.Collapsed,
			Command = new AsyncRelayCommand(async () => await RequestReboot(SelectedOnlineDeviceIds))
		};
		RequestDiagnosticsLogsMenuItem = new MenuItem
		{
			Header = DevicesStrings.DiagnosticsLogs,
			Visibility = Visibility.Collapsed,
			Command = new AsyncRelayCommand(async () => await RequestDiagnostics(SelectedOnlineDeviceIds))
		};
		RequestSoftwareUpdateMenuItem = new MenuItem
		{
			Header = DevicesStrings.CheckForUpdates,
			Visibility = Visibility.Collapsed,
			Command = new AsyncRelayCommand(async () => await RequestSoftwareUpdate(SelectedOnlineDeviceIds))
		};
		MarkForClearingMenuItem = new MenuItem
		{
			Header = DevicesStrings.MarkForClearing,
			Visibility = Visibility.Collapsed,
			Command = new AsyncRelayCommand(async () => await MarkDeviceForClearing(SelectedOnlineDeviceIds))
		};
		// Groups four request items as a submenu. Software update and mark-for-clearing are not in
		// it; they sit at the top level beside Properties.
		RequestMainMenuItem = new MenuItem
		{
			Header = DevicesStrings.Request,
			Items = { RequestConnectionTestMenuItem, RequestDeviceSetupRefreshMenuItem, RequestDiagnosticsLogsMenuItem, RequestRebootMenuItem }
		};
		// HandleAvailableRequestMenuActions runs every time this submenu opens, not just once
		// here, so it can adjust the items for the current selection.
		RequestMainMenuItem.SubmenuOpened += (_, _) => HandleAvailableRequestMenuActions();
		OnlineDevicesContextMenuItems = new ObservableCollection<MenuItem> { PropertiesMenuItem, RequestMainMenuItem, RequestSoftwareUpdateMenuItem, MarkForClearingMenuItem };
	}
}
