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
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.Premises;
using NodaTime;
using System.Collections.Generic;
using Cylinder = JaldaTra.Presentation.Locks.Cylinder;

namespace dalbeNia.wpf.IxneZo.Devices
{
	public partial class ManageDevicesPageViewModel : WizardListPageBase<ManageDevicePageViewModel, DeviceInformation>
	{
		private async Task<IList<DeviceHeader>> InitializeCore()
		{
			await _licenseService.GetLicenseChangesProgress();

			var devices = await _deviceQueries.GetDevices();
			_deviceHeaders = devices;

			var cylinders = await _lockQueries.GetLocks();
			_cylinders = cylinders.ToList();

			IList<BlocklistGroup> blocklists = await _blocklistQueries.GetBlocklists(new PaginationQueryParameters
			{
				Sort = "Name",
				Order = JaldaTra.Shared.OrderBy.Ascending
			});

			_blocklists = blocklists.ToList();

			// Only Lock devices are offered as network modules, and all start unselected.
			SelectableNetworkModules = _deviceHeaders
				.Where(x => x.DeviceType == DeviceType.Lock)
				.Select(x => new NetworkModuleSelectionViewModel(x.Id, x.Name, false))
				.ToObservableCollection();

			// Must run after _deviceHeaders is assigned, because the "All" entry's count is read
			// from it.
			await InitializePremiseFilter();
			await InitializeTimeZoneSelections();
			await InitializePremiseViewer();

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
			ContextMenuOpened += OnContextMenuOpened;

			// Devices are queried again after all handlers are registered, and the returned
			// headers come from this second result, not from _deviceHeaders.
			devices = await _deviceQueries.GetDevices();

			// Each returned header keeps only its id, lock type, description, type, name, version
			// and premise. Every other field starts as null, false, Operational or an empty
			// string.
			return [.. devices.Select(x => new DeviceHeader(x.Id, null, null, null,
				false, DisplayDeviceState.Operational,
				x.LockType, x.Description, x.DeviceType, x.Name,
				null, null, x.Version, x.PremiseId, null, false, false, string.Empty, string.Empty))];
		}

		private async Task InitializePremiseFilter()
		{
			_premises = await _premiseQueries.GetPremises();

			AllPremisesInFilterList = [.. _premises
				.Where(p => p.Enabled)
				.Select(p => new PremiseSelectionViewModel(p.Id, p.Name, p.Icon, string.Empty, p.DeviceCount))
				.OrderBy(p => p.Name)];

			// Inserted after sorting so "All" stays first. Its count covers every device, not only
			// those in enabled premises.
			AllPremisesInFilterList.Insert(0, new PremiseSelectionViewModel(
				SelectAllId,
				SharedStrings.All,
				default,
				string.Empty,
				_deviceHeaders.Count));
		}
	}
}
