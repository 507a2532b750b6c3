/*
 * View model for a two-page network module properties dialog, with a basic information page and a
 * device setup page. The constructor builds both pages and makes basic information the active one.
 * Initialize finds the network module id, loads its configuration and hands it to both pages, then
 * sets IsInitialized. The two tab commands switch which page is active, but only after
 * initialization.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MaterialDesignThemes.Wpf;
using JaldaTra.Application.Premises;
using JaldaTra.Shared.OnlineDevices;

namespace dalbeNia.wpf.IxneZo.OnlineDevices.NetworkModuleProperties;

public partial class NetworkModulePropertiesViewModel : PropertiesBaseViewModel
{
    private readonly INetworkModuleService _onlineDeviceQueries;
    private readonly ILockDisplayService _onlineModuleQueries;
    private readonly OnlineDevice _onlineDevice;
    /// <summary>
    /// Id used to load the module configuration. It is the device's own id, except for N502
    /// devices.
    /// </summary>
    private Guid _networkModuleId;
    /// <summary>
    /// Set only for N502 devices and null otherwise; both pages receive it either way.
    /// </summary>
    private OnlineModuleSnapshot? _onlineModule;
    private NetworkModuleConfig? _networkModule;

    [ObservableProperty]
    private bool _isInitialized = false;

    public static string DialogTitle => NetworkModulesStrings.NetworkModuleProperties_Title;


    private readonly NetworkModulePropertiesPageBasicInformationViewModel _basicInformationViewModel;
    public NetworkModulePropertiesPageBasicInformationViewModel NetworkModulePropertiesPageBasicInformationViewModel => _basicInformationViewModel;
    private readonly DeviceSetupViewModel _deviceSetupViewModel;
    public DeviceSetupViewModel DeviceSetupViewModel => _deviceSetupViewModel;

    public NetworkModulePropertiesViewModel(
       INetworkModuleService onlineDeviceQueries,
       ILockDisplayService onlineModuleQueries,
       IPremiseQueries premiseQueries,
       IBlocklistQueries blocklistsQueries,
       OnlineDevice onlineDevice)
    : base(onlineModuleQueries,
            premiseQueries,
            onlineDevice)
    {

        _onlineDeviceQueries = onlineDeviceQueries;
        _onlineModuleQueries = onlineModuleQueries;
        _onlineDevice = onlineDevice;
        _basicInformationViewModel = new NetworkModulePropertiesPageBasicInformationViewModel(onlineDeviceQueries, blocklistsQueries, onlineDevice);
        _deviceSetupViewModel = new DeviceSetupViewModel(onlineModuleQueries, premiseQueries, Relays);

        // Exactly one page is active at a time, starting with basic information.
        this.NetworkModulePropertiesPageBasicInformationViewModel.IsActive = true;
        this.DeviceSetupViewModel.IsActive = false;
    }

    public async override Task Initialize()
    {
        await base.Initialize();
        // The basic information page gets Relays only after base initialization has run, whereas
        // the device setup page got Relays in the constructor.
        NetworkModulePropertiesPageBasicInformationViewModel.Relays = Relays;

        if (_onlineDevice.ProductCode != OnlineDeviceProductCode.N502)
        {
            _networkModuleId = _onlineDevice.Id;
        }
        else
        {
            // For an N502 the module id is not the device id, so it is read from the Schedule of
            // the device's display snapshot.
            _onlineModule = await _onlineModuleQueries.GetDeviceDisplayInfo(_onlineDevice.Id);
            _networkModuleId = _onlineModule.Schedule.Id;
        }

        _networkModule = await _onlineDeviceQueries.GetNetworkModuleDetails(_networkModuleId);
        await NetworkModulePropertiesPageBasicInformationViewModel.Initialize(_networkModule, _onlineDevice, _onlineModule);
        await DeviceSetupViewModel.Initialize(_networkModule, _onlineDevice, _onlineModule);
        // Set last, so the tab commands only work once both pages are loaded.
        IsInitialized = true;
    }

    [RelayCommand]
    private void BasinInformationClicked()
    {
        // Clicks made before initialization finishes are ignored, so the current page stays
        // active.
        if (IsInitialized)
        {
            this.NetworkModulePropertiesPageBasicInformationViewModel.IsActive = true;
            this.DeviceSetupViewModel.IsActive = false;

        }
        return;

    }

    [RelayCommand]
    private void DeviceSetupClicked()
    {
        if (IsInitialized)
        {
            this.DeviceSetupViewModel.IsActive = true;
            this.NetworkModulePropertiesPageBasicInformationViewModel.IsActive = false;

        }
        return;


    }



}
