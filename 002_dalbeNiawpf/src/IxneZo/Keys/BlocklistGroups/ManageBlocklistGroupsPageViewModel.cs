/*
 * Backs a wizard for editing key blocking groups, where each group is a page of devices and one
 * extra page holds the devices that belong to no group. InitializeListWizard loads premises,
 * available devices and the sorted groups, then gathers each group's devices into Devices, which
 * DataToView uses to fill every group page. SelectableBlocklists is shared by every page and must
 * list exactly one entry per group page: entries are added in DataToView and kept in step on
 * rename and delete. Device moves arrive as page events, update both pages and
 * DevicesWithoutBlocklist, and mark the wizard as Updated.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Controls;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using dalbeNia.wpf.IxneZo.Messages;
using JaldaTra.Application.Blocklists;
using JaldaTra.Application.WizardRouteWorkers.BlocklistGroups;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Application.Premises;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Locks.Device.Get;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using dalbeNia.wpf.IxneZo.Common.Controls.LockListSelector;
using JaldaTra.Application.Locks;
using JaldaTra.Shared.Locks;

namespace dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;

public partial class ManageBlocklistGroupsPageViewModel
	: WizardListPageBase<BlocklistGroupListControlPageBase, BlocklistGroup>
{
	readonly ILockQueryService _deviceQueries;
	readonly IBlocklistQueries _blocklistsQueries;
	readonly IPremiseQueries _premiseQueries;
	readonly IViewModelLocator _viewModelLocator;
	readonly IMessenger _messenger;
	[ObservableProperty]
	[NotNull]
	ManageDevicesWithoutBlocklistGroupPageViewModel? _manageLocksWithoutBlocklistGroupPageViewModel;
	[ObservableProperty]
	List<PremiseSnapshot> _premises;
	[ObservableProperty]
	List<DeviceWithNewestVersion> _devices = [];
	[ObservableProperty]
	[NotNull]
	ObservableCollection<LockWithDetails> _locks = [
	];

	public ManageBlocklistGroupsPageViewModel(
		IPremiseQueries premiseQueries,
		IViewModelLocator viewModelLocator,
		ILockQueryService deviceQueries,
		IBlocklistQueries blocklistsQueries,
		IMessenger messenger)
		: base(SharedStrings.KeyBlockingGroups,true)
	{
		// The handlers read the injected services only when the events fire, so subscribing before
		// the fields are assigned is harmless.
		PageDeleted += OnPageDeleted;
		PageRenameRequested += OnPageRenameRequested;
		SelectedPageChanged += OnSelectedPageChanged;
		_messenger = messenger;
		_viewModelLocator = viewModelLocator;
		_premiseQueries = premiseQueries;
		_deviceQueries = deviceQueries;
		_blocklistsQueries = blocklistsQueries;
		UserGuide = UserInterfaceConstants.ManagerKeyBlockingGroupsWizard;
	}

	public LockListSelectorControlViewModel? UnassignedLocksSelectorViewModel => ManageLocksWithoutBlocklistGroupPageViewModel?.DeviceSelectorViewModel;
	readonly ObservableCollection<BlocklistGroupSelectionViewModel> _selectableBlocklists = [];
	List<DeviceWithNewestVersion> _devicesWithoutBlocklist = [];
	ObservableCollection<BlocklistGroupSelectionViewModel> SelectableBlocklists => _selectableBlocklists;
	/// <summary>
	/// Source for the unassigned page; device moves add to and remove from this list by owner id.
	/// </summary>
	List<DeviceWithNewestVersion> DevicesWithoutBlocklist {
		get => _devicesWithoutBlocklist;
		set => _devicesWithoutBlocklist = value;
	}

	static LockType ToLockType(DeviceType deviceType)
	{
		// Network and online modules show as online devices. Any type not listed falls back to S50.
		return deviceType switch {
			DeviceType.Unknown => LockType.Unknown,
			DeviceType.Hybrid => LockType.Hybrid,
			DeviceType.OnlineModule => LockType.Online,
			DeviceType.S50 => LockType.S50,
			DeviceType.NetworkModule => LockType.Online,
			_ => LockType.S50
		};
	}
	static LockDeviceType ToDeviceType(DeviceType deviceType)
	{
		// Network and online modules count as online devices, whose blocklist the route updates
		// through the network-module client. Every other type counts as a lock.
		return deviceType switch {
			DeviceType.Unknown => LockDeviceType.S50,
			DeviceType.S50 => LockDeviceType.S50,
			DeviceType.OnlineModule => LockDeviceType.Online,
			DeviceType.NetworkModule => LockDeviceType.Online,
			DeviceType.Hybrid => LockDeviceType.S50,
			_ => LockDeviceType.S50
		};
	}
	/// <summary>
	/// The owner id is used both as the LockWithDetails id and as the inner device id, so the later
	/// matches of x.Lock.Id against GetOwnerId() depend on this. Creation and modification times
	/// are set to now, with empty Guid user ids.
	/// </summary>
	static LockWithDetails ToLockWithDetails(DeviceWithNewestVersion device)
	{
		return new LockWithDetails(device.GetOwnerId(), device.GetOwnerName(), device.GetNote(), ToLockType(device.GetDeviceKind()), true,
			DateTime.Now, Guid.Empty, DateTime.Now, Guid.Empty, new LockPremise(device.GetPremise().Id, device.GetPremise().Name), [AccessType.Unknown], new LockDevice(device.GetOwnerId(), device.GetLockName(), string.Empty, device.GetLockId(), 0, device.GetRemarks() ?? string.Empty, 0, device.GetDeviceStatus(), string.Empty, ToDeviceType(device.GetDeviceKind()), WorkType.Utilize, new LockPremise(device.GetPremise().Id, device.GetPremise().Name), false, false), device.GetDisplayState(), false);
	}

	public override string GetSingularName()
	{
		return SharedStrings.KeyBlockingGroup;
	}
	public override string GetPluralName()
	{
		return SharedStrings.KeyBlockingGroups;
	}
	protected override string GetNewPageTitle(BlocklistGroupListControlPageBase page)
	{
		// A null or empty title falls back to the default new-group text, or to an empty string if
		// that resource is null.
		return page switch {
			{ PageTitle: null or "" } => BlocklistGroupsStrings.NewKeyBlockingGroup ?? "",
			_ => page.PageTitle
		};
	}
	protected override BlocklistGroupListControlPageBase DataToView(BlocklistGroup source,bool isNew)
	{
		var view = new ManageBlocklistGroupPageViewModel(SelectableBlocklists,_messenger);
		view.AssignSelectedDevicesToBlocklist += OnAssignSelectedDevicesToBlocklist;
		view.IsDuplicatePageCommandVisible = false;
		view.IsRenameCommandVisible = true;
		view.Name = source.Name;
		view.IsRenameCommandVisible = true;
		// Keeps only devices whose GetLockId() equals the group's Id.
		var devices = Devices.Where(x => x.GetLockId() == source.Id);
		view.AddLocks(devices.Select(ToLockWithDetails).ToList());

		// Every group page built here adds one entry to the shared SelectableBlocklists, which
		// rename and delete later expect to find with Single.
		SelectableBlocklists.Add(new BlocklistGroupSelectionViewModel(source.Id, source.Name));
		return view;
	}
	protected override BlocklistGroup ViewToData(BlocklistGroupListControlPageBase view)
	{
		// The device list comes from this view model's Locks, not from the page passed in.
		return new BlocklistGroup(view.PageId, view.PageTitle,
			Locks.Select(x => new DeviceLock { Id = x.Id, Name = x.Name }).ToList());
	}

	protected override BlocklistGroup EmptySeedData()
	{
		// A fresh Guid per seed, with an empty name and no devices.
		return new BlocklistGroup(Guid.NewGuid(), string.Empty, []);
	}
	protected override async Task<IList<BlocklistGroup>> InitializeListWizard()
	{
		var premisesTask = _premiseQueries.GetPremisesPageAsync(new PaginationQueryParameters());
		var devicesTask = _deviceQueries.GetAvailableDevices(new PaginationQueryParameters());
		var blocklistGroupsTask = _blocklistsQueries.GetBlocklistGroupsPage(new PaginationQueryParameters {Sort = "Name", Order = OrderBy.Asc});

		// The three queries run concurrently, so the awaits below only take results that are
		// already complete.
		await Task.WhenAll(premisesTask, blocklistGroupsTask, devicesTask);

		IList<BlocklistGroup> blocklistGroupList = await blocklistGroupsTask;

		var premisesTaskResult = await premisesTask;

		var devices = await devicesTask;
		DevicesWithoutBlocklist = devices;

		// One query per group, run together; Task.WhenAll returns the lists in the same order as
		// blocklistGroupList.
		var deviceTasks = blocklistGroupList.Select(blocklist => _deviceQueries.GetDevicesWithBlocklist(new DevicesWithBlocklistQueryParameters{BlocklistId = blocklist.Id})).ToArray();

		var deviceLists = await Task.WhenAll(deviceTasks);

		Devices = deviceLists.SelectMany(x => x).ToList();
		Premises = premisesTaskResult;
		// With no premises the wizard shows no groups and no unassigned page, even if groups were
		// loaded.
		if(Premises.Count != 0)
		{
			AddLocksWithoutBlocklistGroupPage();
			return blocklistGroupList;
		}

		return new List<BlocklistGroup>();
	}
	protected override async void OnPageAdded(object? sender, EventArgs eventArgs)
	{
		// All current group names go to the dialog; a cancelled or empty name adds nothing.
		var blocklistGroupName = await GenericDialogHandler.ShowNameBlocklistGroupDialog(null, null, UserInterfaceConstants.WizardDialog,
			[.. SelectableBlocklists.Select(p => p.Name)]);
		if(!string.IsNullOrEmpty(blocklistGroupName))
		{
			AddPage(new BlocklistGroup(Guid.NewGuid(), blocklistGroupName, []));
		}
	}

	/// <summary>
	/// Disables the entry for the selected page's own group, so a page cannot offer itself as a
	/// target. Example: with groups A, B and C, selecting B leaves A and C enabled and B disabled.
	/// </summary>
	void OnSelectedPageChanged(object? sender, BlocklistGroupListControlPageBase e)
	{
		foreach (var item in SelectableBlocklists)
		{
			if (item.Id.Equals(e.PageId))
			{
				item.IsEnabled = false;
				continue;
			}

			item.IsEnabled = true;
		}
	}

	async void OnPageRenameRequested(object? sender, BlocklistGroupListControlPageBase e)
	{
		if (e as ManageBlocklistGroupPageViewModel is { } editedPage)
		{
			// Single throws if the page has no entry; DataToView creates one for each group page.
			var matchingBlockListGroup = SelectableBlocklists.Single(o => o.Id == editedPage.PageId);
			var blocklistGroupName = await GenericDialogHandler.ShowNameBlocklistGroupDialog(editedPage.Name, null, UserInterfaceConstants.WizardDialog,
				[.. SelectableBlocklists.Where(p => p.Id != editedPage.PageId).Select(p => p.Name)]);

			if (!string.IsNullOrEmpty(blocklistGroupName))
			{
				// The page and its shared entry are renamed together so that target lists show the
				// new name.
				editedPage.Name = blocklistGroupName;
				matchingBlockListGroup.Name = blocklistGroupName;
				PageState = IxneZoControlPageState.Updated;
			}
		}
	}
	void OnPageDeleted(object? sender, BlocklistGroupListControlPageBase e)
	{
		if (e is not ManageBlocklistGroupPageViewModel deletedPage)
		{
			return;
		}

		// Single throws if no entry, or more than one, matches the deleted page's id.
		SelectableBlocklists.Remove(SelectableBlocklists.Single(p => p.Id == deletedPage.PageId));
		PageState = IxneZoControlPageState.Updated;
	}
	void AddLocksWithoutBlocklistGroupPage()
	{
		var locksSelectorViewModel = _viewModelLocator.Resolve<LockListSelectorControlViewModel>();
		locksSelectorViewModel.SelectedLockListViewModel.ShowListItemsCountText = false;
		locksSelectorViewModel.UpdateListHeader(CommonStrings.Device);
		var devices = DevicesWithoutBlocklist.Select(ToLockWithDetails).ToList();
		locksSelectorViewModel.AvailableLockListViewModel.AddLocks(devices);
		// Shares SelectableBlocklists so this page can offer every group as a target.
		ManageLocksWithoutBlocklistGroupPageViewModel = new ManageDevicesWithoutBlocklistGroupPageViewModel(SelectableBlocklists,locksSelectorViewModel,_messenger);
		ManageLocksWithoutBlocklistGroupPageViewModel.BlocklistGroupSelected += AssignLocksToBlocklistGroup;
		// Added straight to ListControl.Pages rather than through AddPage, so no
		// SelectableBlocklists entry is created for it.
		ListControl.Pages.Add(ManageLocksWithoutBlocklistGroupPageViewModel);
	}
	void OnAssignSelectedDevicesToBlocklist(object? sender,AssignSelectedDevicesToBlocklistGroup parameters)
	{
		if (sender as ManageBlocklistGroupPageViewModel is not { } editedPage)
		{
			return;
		}
		// Devices with a visible warning are not moved; they are only counted in the message.
		var devices = parameters.SelectedDevices.Where(x => !x.IsWarningVisible).Select(x => x.Lock).ToList();
		var skippedDevices = parameters.SelectedDevices.Where(x => x.IsWarningVisible).ToList();
		editedPage.RemoveLocks(devices);
		// Refreshes the source page's count text after removal.
		editedPage.Description = string.Format(SharedStrings.DevicesWithCount, editedPage.Locks.Count);

		var selectedDeviceIds = devices.Select(x => x.Id);
		// A null group id means the devices go back to the unassigned page.
		if (!parameters.BlocklistGroupId.HasValue && UnassignedLocksSelectorViewModel != null)
		{
			UnassignedLocksSelectorViewModel.AvailableLockListViewModel.AddLocks(devices);
			// DevicesWithoutBlocklist holds DeviceWithNewestVersion records, so these are looked up by id in
			// Devices rather than built from the LockWithDetails items.
			DevicesWithoutBlocklist.AddRange(Devices.Where(x => selectedDeviceIds.Contains(x.GetOwnerId())));
		}
		else
		{
			// Single throws unless exactly one page has the target id.
			var targetPage = Pages.Single(x => x.PageId == parameters.BlocklistGroupId) as ManageBlocklistGroupPageViewModel;
			targetPage?.AddLocks(devices);
		}

		// The plural text is used only above one device, so zero moved uses the singular form.
		// Example: three moved and one skipped give "3 {DevicesAssigned} 1 {DeviceSkipped}".
		var assignedText = devices.Count > 1
			? $"{devices.Count} {BlocklistGroupsStrings.DevicesAssigned}"
			: $"{devices.Count} {BlocklistGroupsStrings.DeviceAssigned}";
		var skippedText = skippedDevices.Count == 0
			? string.Empty
			: skippedDevices.Count > 1
				? $" {skippedDevices.Count} {BlocklistGroupsStrings.DevicesSkipped}"
				: $" {skippedDevices.Count} {BlocklistGroupsStrings.DeviceSkipped}";
		_messenger.Send(new ShowWizardSnackbarMessage(assignedText + skippedText));
		PageState = IxneZoControlPageState.Updated;
	}

	/// <summary>
	/// Handles moves from the unassigned page into a group, creating the group first when no group
	/// id is given.
	/// </summary>
	async void AssignLocksToBlocklistGroup(object? sender, AssignSelectedDevicesToBlocklistGroup parameters)
	{
		if (parameters.BlocklistGroupId == null)
		{
			// The new id is stored on parameters so that the page lookup below finds the newly
			// added group.
			var blocklistGroupId = Guid.NewGuid();
			var blocklistGroupName = await GenericDialogHandler.ShowNameBlocklistGroupDialog(null, parameters.SelectedDevices.Count, UserInterfaceConstants.WizardDialog,
				[.. SelectableBlocklists.Select(p => p.Name)]);
			// A cancelled or empty name stops before any device moves.
			if(string.IsNullOrEmpty(blocklistGroupName))
			{
				return;
			}

			parameters.BlocklistGroupId = blocklistGroupId;
			AddPage(new BlocklistGroup(blocklistGroupId, blocklistGroupName, []));
		}
		// Unlike moves between groups, no devices are filtered out for warnings here.
		var devices = parameters.SelectedDevices.Select(x => x.Lock).ToList();
		if (Pages.Single(x => x.PageId == parameters.BlocklistGroupId) is not ManageBlocklistGroupPageViewModel viewModel)
		{
			return;
		}
		viewModel.AddLocks(devices);
		if(UnassignedLocksSelectorViewModel != null)
		{
			// Clears the selector's selection after the move.
			UnassignedLocksSelectorViewModel.SelectedLockListViewModel.Locks.Clear();
		}
		var selectedDeviceIds = parameters.SelectedDevices.Select(x => x.Lock.Id);

		// Matched by owner id, which ToLockWithDetails uses as each lock's Id.
		DevicesWithoutBlocklist.RemoveAll(x => selectedDeviceIds.Contains(x.GetOwnerId()));
		PageState = IxneZoControlPageState.Updated;
	}
}
