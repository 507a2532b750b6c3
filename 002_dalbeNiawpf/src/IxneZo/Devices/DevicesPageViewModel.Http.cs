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

// Moved out of DevicesPageViewModel.PagingAndContextMenu.cs: the REST form of the online-devices context menu. The
// menu's commands read OnlineDeviceDetailsDto rows of an OnlineDevicesGrid and post through HTTP
// helpers (HttpClient, LambdaHttpApiRequest, DeviceDatabaseUpdateHandler, SendRequestAuditTrailsWindow,
// MarkOnlineDeviceForClearingDto, ...) that nothing in the project declares. The built form
// (DevicesPageViewModel.PagingAndContextMenu.cs) sends the same requests through the GenericDialogHandler pieces
// (.NetworkModuleRequests, .SetupRefreshAndDiagnostics, .RebootAndSoftwareUpdate,
// .OnlineDevicesContextMenu) for SelectedOnlineDeviceIds, and opens the menu through OpenOnlineDevicesContextMenu.
namespace dalbeNia.wpf.IxneZo.Devices;

public partial class DevicesPageViewModel : PremisesFilterPage
{
	/// <summary>
	/// Builds the device context menu. Every entry except Properties and the Request submenu starts
	/// collapsed, and visibility is set later in UpdateOnlineDevicesContextMenu.
	/// </summary>
	private void InitializeOnlineDevicesContextMenu()
	{
		PropertiesMenuItem = new MenuItem
		{
			Header = DevicesStrings.Properties,
			Command = new AsyncRelayCommand(async delegate
			{
				List<OnlineDeviceDetailsDto> list = (from x in (OnlineDevicesGrid?.SelectedItems?.OfType<OnlineDeviceGridItem>()).ToList()
				select x.OnlineDeviceDetails).ToList();
				// An empty selection opens no properties window.
				if (list != null && list.Any())
				{
					await DeviceDatabaseUpdateHandler.ShowPropertiesForOnlineDevice(list);
				}
			})
		};
		RequestAuditTrailsForOnlineDeviceMenuItem = new MenuItem
		{
			Header = SharedStrings.AuditTrails,
			Visibility = Visibility.Collapsed,
			Command = new AsyncRelayCommand(async delegate
			{
				List<OnlineDeviceDetailsDto> list = (from x in (OnlineDevicesGrid?.SelectedItems?.OfType<OnlineDeviceGridItem>()).ToList()
				select x.OnlineDeviceDetails).ToList();
				if (list != null)
				{
					// Audit trails are requested per lock, not per device. The locks of all
					// selected devices are flattened, so a device with no locks adds nothing.
					List<Guid> lockIds = (from x in list.SelectMany((OnlineDeviceDetailsDto x) => x.Locks).ToList()
					select x.Id).ToList();
					await SendRequestAuditTrails(lockIds);
				}
			})
		};
		RequestConnectionTestMenuItem = new MenuItem
		{
			Header = DevicesStrings.ConnectionTest,
			Visibility = Visibility.Collapsed,
			Command = new AsyncRelayCommand(async delegate
			{
				List<OnlineDeviceDetailsDto> list = (from x in (OnlineDevicesGrid?.SelectedItems?.OfType<OnlineDeviceGridItem>()).ToList()
				select x.OnlineDeviceDetails).ToList();
				// Connection tests are sent only for up to five selected devices. With six or more
				// selected, nothing is sent and no message is shown.
				if (list != null && list.Count <= 5)
				{
					foreach (OnlineDeviceDetailsDto onlineDeviceDetailsDto in list)
					{
						await DeviceConnectionTestResultsConverter.SendConnectionTestForOnlineDevice(base.HttpClient, _windowLocator, base.ExpressErrorLogger, new List<OnlineDeviceDetailsDto> { onlineDeviceDetailsDto });
					}
				}
			})
		};
		RequestDeviceSetupRefreshMenuItem = new MenuItem
		{
			Header = DevicesStrings.DeviceSetupRefresh,
			Visibility = Visibility.Collapsed,
			Command = new AsyncRelayCommand(async delegate
			{
				List<OnlineDeviceDetailsDto> list = (from x in (OnlineDevicesGrid?.SelectedItems?.OfType<OnlineDeviceGridItem>()).ToList()
				select x.OnlineDeviceDetails).ToList();
				if (list != null)
				{
					List<Guid> itemIds = list.Select((OnlineDeviceDetailsDto x) => x.Id).ToList();
					// The refresh request is sent first, then the confirmation window is shown for
					// the same ids.
					await SendRequestDeviceSetupRefresh(itemIds);
					await ShowSendDeviceSetupRefreshRequest(itemIds);
				}
			})
		};
		RequestRebootMenuItem = new MenuItem
		{
			Header = DevicesStrings.Reboot,
			Visibility = Visibility.Collapsed,
			Command = new AsyncRelayCommand(async delegate
			{
				List<OnlineDeviceDetailsDto> list = (from x in (OnlineDevicesGrid?.SelectedItems?.OfType<OnlineDeviceGridItem>()).ToList()
				select x.OnlineDeviceDetails).ToList();
				if (list != null)
				{
					List<Guid> itemIds = list.Select((OnlineDeviceDetailsDto x) => x.Id).ToList();
					// The reboot request is sent before its confirmation window opens.
					await SendRequestReboot(itemIds);
					await ShowSendRebootRequest(itemIds);
				}
			})
		};
		RequestDiagnosticsLogsMenuItem = new MenuItem
		{
			Header = DevicesStrings.DiagnosticsLogs,
			Visibility = Visibility.Collapsed,
			Command = new AsyncRelayCommand(async delegate
			{
				List<OnlineDeviceDetailsDto> list = (from x in (OnlineDevicesGrid?.SelectedItems?.OfType<OnlineDeviceGridItem>()).ToList()
				select x.OnlineDeviceDetails).ToList();
				if (list != null)
				{
					List<Guid> item = list.Select((OnlineDeviceDetailsDto x) => x.Id).ToList();
					await SendRequestDiagnosticLogs(item);
				}
			})
		};
		RequestSoftwareUpdateMenuItem = new MenuItem
		{
			Header = DevicesStrings.CheckForUpdates,
			Visibility = Visibility.Collapsed,
			Command = new AsyncRelayCommand(async delegate
			{
				List<OnlineDeviceDetailsDto> list = (from x in (OnlineDevicesGrid?.SelectedItems?.OfType<OnlineDeviceGridItem>()).ToList()
				select x.OnlineDeviceDetails).ToList();
				if (list != null)
				{
					await SendRequestSoftwareUpdate((from x in list
					select x.Id).ToList());
				}
			})
		};
		MarkForClearingMenuItem = new MenuItem
		{
			Header = DevicesStrings.MarkForClearing,
			Visibility = Visibility.Collapsed,
			Command = new AsyncRelayCommand(async delegate
			{
				List<OnlineDeviceDetailsDto> list = (from x in (OnlineDevicesGrid?.SelectedItems?.OfType<OnlineDeviceGridItem>()).ToList()
				select x.OnlineDeviceDetails).ToList();
				if (list != null)
				{
					await MarkOnlineDeviceForClearing((from x in list
					select x.Id).ToList());
				}
			})
		};
		// Connection test, setup refresh, diagnostics and reboot are grouped under Request.
		// Software update and mark for clearing stay at the top level.
		RequestMainMenuItem = new MenuItem
		{
			Header = DevicesStrings.Request,
			Items = { RequestConnectionTestMenuItem, RequestDeviceSetupRefreshMenuItem, RequestDiagnosticsLogsMenuItem, RequestRebootMenuItem }
		};
		// Visibility is recomputed each time the Request submenu opens, so it follows the current
		// selection.
		RequestMainMenuItem.SubmenuOpened += OnRequestMainMenuItemSubmenuOpened;
		OnlineDevicesContextMenuItems = new ObservableCollection<MenuItem> { PropertiesMenuItem, RequestMainMenuItem, RequestSoftwareUpdateMenuItem, MarkForClearingMenuItem };
	}

	private async Task MarkOnlineDeviceForClearing(List<Guid> onlineDeviceIds)
	{
		// The result message box appears only when the call succeeds.
		await (await HttpClientExtensions.HandleAsync<BooleanResultDto>(new LambdaHttpApiRequest<BooleanResultDto>(async (HttpClient client, string url) =>
		{
			string text = url + "/online-devices/mark-for-clearing";
			MarkOnlineDeviceForClearingDto markOnlineDeviceForClearingDto = new MarkOnlineDeviceForClearingDto();
			markOnlineDeviceForClearingDto.OnlineDeviceIds = onlineDeviceIds;
			HttpResponseMessage response = await client.PostAsync(text, markOnlineDeviceForClearingDto.ToJsonStringContent());
			return await response.HandleResponse<BooleanResultDto>();
		}, base.HttpClient).SetPopUpExceptions(_windowLocator, base.ExpressErrorLogger))).DoOnSuccess((Func<BooleanResultDto, Task>)(async x =>
		{
			ManageSydetoMessageBox.Show(this._windowLocator, MarkForClearingResultsViewModel.CreateMarkForClearingResult(x.Result).ToString());
		}));
	}

	private async Task ReadAuditTrails()
	{
		DeviceDatabaseUpdateHandler.DeviceDatabaseUpdate(base.HttpClient, base.ExpressErrorLogger, _windowLocator);
	}

	private async Task ShowSendAuditTrailRequest(List<Guid> lockIds)
	{
		SendRequestAuditTrailsWindow val = _windowLocator.ResolveWindow<SendRequestAuditTrailsWindow>();
		// Setting an owner keeps the modal dialog above the page's window.
		val.Owner = GetClosestWindow();
		val.DataContext = new SendRequestAuditTrailsWindowViewModel(_viewModelLocator, _windowLocator, lockIds);
		val.ShowDialog();
	}

	/// <summary>
	/// Sets which menu entries are visible from the selected device's capabilities. Every entry
	/// except Properties also needs IsConfiguredWithWebsite.
	/// </summary>
	private async Task UpdateOnlineDevicesContextMenu(Guid onlineDeviceId)
	{
		OnlineDeviceGridItem onlineDeviceGridItem = OnlineDevicesGrid?.SelectedItem;
		OnlineDeviceCapabilitiesDto capabilities;
		if (onlineDeviceGridItem == null)
		{
			capabilities = null;
		}
		else
		{
			OnlineDeviceDetailsDto onlineDeviceDetails = onlineDeviceGridItem.OnlineDeviceDetails;
			capabilities = ((onlineDeviceDetails != null) ? onlineDeviceDetails.Capabilities : null);
		}
		// With nothing selected, or a selected row without details or capabilities, the menu keeps
		// its state. Visibility is taken from the single SelectedItem, even when several rows are selected.
		if (capabilities == null)
		{
			return;
		}
		MenuItem propertiesMenuItem = PropertiesMenuItem;
		// Properties is offered only for devices configured with the website.
		propertiesMenuItem.Visibility = (!capabilities.IsConfiguredWithWebsite) ? Visibility.Collapsed : Visibility.Visible;
		MenuItem requestAuditTrailsForOnlineDeviceMenuItem = RequestAuditTrailsForOnlineDeviceMenuItem;
		requestAuditTrailsForOnlineDeviceMenuItem.Visibility = (capabilities.AllowNetworkWorkOrders && capabilities.IsConfiguredWithWebsite) ? Visibility.Visible : Visibility.Collapsed;
		MenuItem requestConnectionTestMenuItem = RequestConnectionTestMenuItem;
		// Reboot reuses this value at 318, so reboot and connection test always appear or hide
		// together.
		Visibility visibility = requestConnectionTestMenuItem.Visibility = (capabilities.AllowNetworkWorkOrders && capabilities.IsConfiguredWithWebsite) ? Visibility.Visible : Visibility.Collapsed;
		MenuItem requestRebootMenuItem = RequestRebootMenuItem;
		requestRebootMenuItem.Visibility = visibility;
		MenuItem markForClearingMenuItem = MarkForClearingMenuItem;
		markForClearingMenuItem.Visibility = capabilities.IsConfiguredWithWebsite ? Visibility.Visible : Visibility.Collapsed;
		MenuItem requestDiagnosticsLogsMenuItem = RequestDiagnosticsLogsMenuItem;
		requestDiagnosticsLogsMenuItem.Visibility = (capabilities.AllowNetworkWorkOrders && capabilities.IsConfiguredWithWebsite) ? Visibility.Visible : Visibility.Collapsed;
		MenuItem requestDeviceSetupRefreshMenuItem = RequestDeviceSetupRefreshMenuItem;
		// Setup refresh depends on time zone work orders, not network work orders.
		requestDeviceSetupRefreshMenuItem.Visibility = (capabilities.AllowTimeZoneWorkOrders && capabilities.IsConfiguredWithWebsite) ? Visibility.Visible : Visibility.Collapsed;
		MenuItem requestDeviceSoftwareUpdateMenuItem = RequestSoftwareUpdateMenuItem;
		requestDeviceSoftwareUpdateMenuItem.Visibility = (capabilities.DeviceSoftwareUpdateSupported && capabilities.IsConfiguredWithWebsite) ? Visibility.Visible : Visibility.Collapsed;
		MenuItem requestMainMenuItem = RequestMainMenuItem;
		// The Request submenu is shown only when all four of its entries are visible. If any one
		// of them is collapsed, the whole submenu is hidden, even if the other three would apply.
		requestMainMenuItem.Visibility = (RequestDiagnosticsLogsMenuItem.Visibility != Visibility.Visible || RequestDeviceSetupRefreshMenuItem.Visibility != Visibility.Visible || RequestRebootMenuItem.Visibility != Visibility.Visible || RequestConnectionTestMenuItem.Visibility != Visibility.Visible) ? Visibility.Collapsed : Visibility.Visible;
	}

	private async void OnRequestMainMenuItemSubmenuOpened(object sender, RoutedEventArgs e)
	{
		// Yields Guid.Empty when the selection is empty or the first row has no details.
		// Visibility itself is worked out again from the grid selection.
		await UpdateOnlineDevicesContextMenu((from x in OnlineDevicesGrid?.SelectedItems?.OfType<OnlineDeviceGridItem>()
		select x.OnlineDeviceDetails?.Id ?? Guid.Empty).FirstOrDefault());
	}

    // From DevicesPageViewModel.OnlineDeviceDetails.cs: reads through the REST ReadAuditTrails.
    private async Task ReadAuditTrailsAsync()
    {
        await ReadAuditTrails();
    }
}
