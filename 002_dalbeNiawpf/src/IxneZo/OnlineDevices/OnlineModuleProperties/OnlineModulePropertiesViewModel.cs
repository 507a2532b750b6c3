/*
 * Drives a properties dialog with two pages, basic information and device setup, whose view models
 * it builds in the constructor and exposes to the view. Initialize runs the base loading first,
 * then fetches the module snapshot and network module configuration only for online module
 * devices, and passes them to the pages. The two page commands switch which page is active, and
 * only once loading has finished.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.IxneZo.OnlineDevices.NetworkModuleProperties;
using JaldaTra.Application.Premises;
using JaldaTra.Shared.OnlineDevices;
using System;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.OnlineDevices.OnlineModuleProperties
{
	public partial class OnlineModulePropertiesViewModel : PropertiesBaseViewModel
	{
		private readonly INetworkModuleService _onlineDeviceQueries;
		private readonly ILockDisplayService _onlineModuleQueries;
		private readonly OnlineDevice _onlineDevice;
		private OnlineModuleSnapshot? _onlineModule;
		private NetworkModuleConfig? _networkModule;
		[ObservableProperty]
		private bool _showOnlyBasicInformation;
		[ObservableProperty]
		private bool _isInitialized;
		private readonly OnlineModulePropertiesPageBasicInformationViewModel onlineModulePropertiesPageBasicInformationViewModel;
		private readonly DeviceSetupViewModel deviceSetupViewModel;

		public OnlineModulePropertiesViewModel(INetworkModuleService onlineDeviceQueries, ILockDisplayService onlineModuleQueries, IPremiseQueries premiseQueries, OnlineDevice onlineDevice,
			IBlocklistQueries blocklistsQueries)
			: base(onlineModuleQueries, premiseQueries, onlineDevice)
		{
			_onlineDeviceQueries = onlineDeviceQueries;
			_onlineModuleQueries = onlineModuleQueries;
			_onlineDevice = onlineDevice;
			onlineModulePropertiesPageBasicInformationViewModel = new OnlineModulePropertiesPageBasicInformationViewModel(onlineDeviceQueries, blocklistsQueries, onlineDevice);
			// The device setup page gets Relays as it stands at construction, while the basic
			// information page has Relays assigned only after base.Initialize has run.
			deviceSetupViewModel = new DeviceSetupViewModel(onlineModuleQueries, premiseQueries, Relays);
			// The dialog opens on the basic information page.
			OnlineModulePropertiesPageBasicInformationViewModel.IsActive = true;
			DeviceSetupViewModel.IsActive = false;

		}
		public static string DialogTitle
		{
			get { return NetworkModulesStrings.NetworkModuleProperties_Title; }
		}
		public OnlineModulePropertiesPageBasicInformationViewModel OnlineModulePropertiesPageBasicInformationViewModel
		{
			get { return onlineModulePropertiesPageBasicInformationViewModel; }
		}
		public DeviceSetupViewModel DeviceSetupViewModel
		{
			get { return deviceSetupViewModel; }
		}

		public override async Task Initialize()
		{
			await base.Initialize();
			OnlineModulePropertiesPageBasicInformationViewModel.Relays = Relays;
			// Any device type other than OnlineModule shows only basic information and skips both
			// fetches below.
			ShowOnlyBasicInformation = !(_onlineDevice.DeviceType == OnlineDeviceType.OnlineModule);
			if (!ShowOnlyBasicInformation)
			{
				_onlineModule = await _onlineModuleQueries.GetDeviceDisplayInfo(_onlineDevice.Id);
				// An online module here is expected to carry its network module, since it is read
				// without a check.
				_networkModule = await _onlineDeviceQueries.GetNetworkModuleDetails(_onlineModule.Schedule.Id);
			}
			// For devices that are not online modules, both the snapshot and the network module
			// are still null here and are passed on as null.
			await OnlineModulePropertiesPageBasicInformationViewModel.Initialize(_onlineModule, _onlineDevice, _networkModule);
			// Without a network module configuration the device setup page is never initialized.
			if (_networkModule != null)
			{
				await DeviceSetupViewModel.Initialize(_networkModule, _onlineDevice, _onlineModule);
			}
			// Set last, so the page commands ignore clicks until every load above has completed.
			IsInitialized = true;
		}

		[RelayCommand]
		private void BasinInformationClicked()
		{
			if (!IsInitialized) return;
			OnlineModulePropertiesPageBasicInformationViewModel.IsActive = true;
			DeviceSetupViewModel.IsActive = false;
		}
		[RelayCommand]
		private void DeviceSetupClicked()
		{
			if (!IsInitialized) return;
			// Exactly one page is active at a time; each command sets one page active and the
			// other inactive.
			DeviceSetupViewModel.IsActive = true;
			OnlineModulePropertiesPageBasicInformationViewModel.IsActive = false;
		}
	}
}
