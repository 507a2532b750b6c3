/*
 * Prepares the device-management wizard list when it first loads. It reads license change
 * progress, the lock list, lock summaries and name-sorted blocklist groups into fields, then
 * derives the selectable network modules and the premise filter from the lock list. Only after
 * that does it set up time zones and the node viewer, register messenger handlers and page events,
 * and return one page model per device from a second lock-list read.
 */
using Castle.DynamicProxy;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Devices.Manage;
using dalbeNia.wpf.IxneZo.Devices.Messages;
using dalbeNia.wpf.IxneZo.Premises;
using JaldaTra.Application.Blocklists;
using JaldaTra.Domain.Blocklists;
using JaldaTra.Domain.Common;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.Premises;
using NodaTime;
using System.Collections.Generic;

namespace dalbeNia.wpf.IxneZo.Devices
{
	public partial class ManageDevicesPageViewModel : WizardListPageBase<ManageDevicePageViewModel, DeviceInformation>
	{
		protected override async Task<IList<DeviceInformation>> InitializeListWizard()
		{
			// The result is discarded; the call is awaited only so that it finishes before the
			// lock list is read.
			await _licenseService.GetLicenseChangesProgress();

			var devices = await _deviceQueries.GetLockList();
			_deviceHeaders = devices;

			var cylinders = await _lockQueries.GetLockSummaries();
			_cylinders = cylinders.ToList();

			IList<BlocklistGroup> blocklists = await _blocklistQueries.GetBlocklistGroupsPage(new PaginationQueryParameters
			{
				Sort = "Name",
				Order = JaldaTra.Shared.OrderBy.Asc
			});

			_blocklists = blocklists.ToList();

			// Only network modules are offered as network modules, and all start unselected.
			SelectableNetworkModules = _deviceHeaders
				.Where(x => x.DeviceType == DeviceType.NetworkModule)
				.Select(x => new NetworkModuleSelectionViewModel(x.Id, x.PlacementName, false))
				.ToObservableCollection();

			// This must run after _deviceHeaders is set, because the All entry's count is taken
			// from it.
			await InitializePremiseFilter();
			await FetchTimeZoneComboSelectableItems();
			await InitializeNodeViewer();

			OnPagesDescriptionChanged();

			_messenger.Register<NetworkModuleChangedMessage>(this, OnNetworkModuleUpdated);
			_messenger.Register<NetworkModuleAddedMessage>(this, OnNetworkModuleAdded);
			_messenger.Register<NetworkModuleRemovedMessage>(this, OnNetworkModuleRemoved);
			_messenger.Register<DeviceUpdatedMessage>(this, OnPageUpdated);

			PageDuplicated += OnPageDuplicated;
			PageDeleted += OnPageDeleted;
			PageAdded += OnPageAdded;
			ListInitialized += OnListInitialized;
			SelectedPageChanged += OnSelectedPageChanged;

			// The returned pages come from this second read, so they can differ from
			// _deviceHeaders, which keeps the first result.
			devices = await _deviceQueries.GetLockList();

			// Each returned header keeps only its id, product code, placement code, type, name,
			// premise name and premise. Every other field starts as null, false, Programmed or an
			// empty string.
			return [.. devices.Select(x => new DeviceInformation(x.Id, null, null, null,
				false, DisplayDeviceState.Programmed,
				x.Version, x.PlacementCode, x.DeviceType, x.PlacementName,
				null, null, x.SerialNumber, x.GroupId, null, false, false, string.Empty, string.Empty))];
		}

		private async Task InitializePremiseFilter()
		{
			_premises = await _premiseQueries.GetAllPremisesAsync();

			AllPremisesInFilterList = [.. _premises
				.Where(p => p.IsActive)
				.Select(PremiseToPremiseSelectionViewModel)
				.OrderBy(p => p.Name)];

			// The All entry is inserted after sorting, so it stays first whatever the premise
			// names are. With 12 device headers it shows 12, which also counts devices of inactive
			// premises.
			AllPremisesInFilterList.Insert(0, new PremiseSelectionViewModel(
				SelectAllId,
				SharedStrings.All,
				default,
				string.Empty,
				_deviceHeaders.Count));
		}
	}
}
