/*
 * Fills a device-setup properties page from a network-module configuration. Initialize sets the
 * header fields, builds the top-level attached devices with their nested devices and relay rows,
 * and then clears IsLoading. The view model starts as loading and inactive, so Initialize must run
 * before the page has data to show. Each top-level device costs two lock-display queries, whose
 * results are matched by token id, plus one premise lookup for each relay that has a lock.
 * ToggleRelays and InitText both build the relay button text from the Relays given to the
 * constructor, counting the relays that have data.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.OnlineDevices.NetworkModuleProperties;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Application.Premises;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.OnlineDevices;
using JaldaTra.Shared.Premises;
using OnlineModulesStrings =
    dalbeNia.wpf.IxneZo.OnlineDevices.OnlineModuleProperties.OnlineModulesStrings;

namespace dalbeNia.wpf.IxneZo.OnlineDevices;

public partial class DeviceSetupViewModel : PropertiesPageBaseViewModel
{
    /// <summary>
    /// Supplies a device's display info and its relay items, both looked up by device id.
    /// </summary>
    private readonly ILockDisplayService _onlineModuleQueries;
    /// <summary>
    /// Resolves the premise name shown on relay rows that have a lock.
    /// </summary>
    private readonly IPremiseQueries _premiseQueries;
    /// <summary>
    /// Maps each device type to its display type. Indexing it with a type that has no entry throws
    /// KeyNotFoundException, so every attached device type must appear here.
    /// </summary>
    private readonly Dictionary<OnlineDeviceType, string> _onlineDeviceTypes = new()
    {
        { OnlineDeviceType.NetworkModule, SharedStrings.OnlineModule },
        { OnlineDeviceType.OnlineModule, SharedStrings.OnlineModule },
        { OnlineDeviceType.Reader, CommonStrings.Reader }
    };

    [ObservableProperty] private string? _name;
    [ObservableProperty] private string? _productCode;
    [ObservableProperty] private string? _type;
    [ObservableProperty] private string? _serialNumber;
    [ObservableProperty] private string? _programmingStatus;
    /// <summary>
    /// Top-level attached devices; each row carries its own nested devices and relay rows.
    /// </summary>
    [ObservableProperty] private ObservableCollection<DevicesListViewModel> _onlineDevices = [];
    /// <summary>
    /// Filled only when the shown device is a network module; in the other branch, non-top-level
    /// devices nest under their parent in OnlineDevices.
    /// </summary>
    [ObservableProperty] private ObservableCollection<DevicesListViewModel> _otherDevices = [];
    [ObservableProperty] private bool _showRelaysButton;
    [ObservableProperty] private string? _relaysButtonText;
    [ObservableProperty] private bool _isRelaysVisible;

    /// <summary>
    /// Relays come from the caller and feed only the button text; Initialize never rebuilds them.
    /// </summary>
    public DeviceSetupViewModel(ILockDisplayService onlineModuleQueries, IPremiseQueries premiseQueries, IReadOnlyCollection<RelayListViewModel> relays)
    {
        _onlineModuleQueries = onlineModuleQueries;
        _premiseQueries = premiseQueries;
        Relays = relays;
        Title = NetworkModulesStrings.NetworkModuleProperties_DeviceSetup;
        IsLoading = true;
        IsActive = false;
    }

    [RelayCommand]
    public virtual void ToggleRelays()
    {
        // Visibility flips first so the text names the next action, e.g., with 2 of 5 relays
        // holding data, showing the relays sets the Hide text with 2 and 5.
        IsRelaysVisible = !IsRelaysVisible;
        RelaysButtonText = IsRelaysVisible
            ? string.Format(NetworkModulesStrings.NetworkModuleProperties_HideRelays,
                Relays.Count(r => r.RelayHasData),
                Relays.Count)
            : string.Format(NetworkModulesStrings.NetworkModuleProperties_ShowRelays,
                Relays.Count(r => r.RelayHasData),
                Relays.Count);
    }

    /// <summary>
    /// Top-level devices are built one after another, each awaiting its own queries. The header
    /// type falls back to the network-module text when the device type has no entry in the map.
    /// </summary>
    public async Task Initialize(NetworkModuleConfig networkModuleDto, OnlineDevice onlineDevice, OnlineModuleSnapshot? onlineModule)
    {
        Name = networkModuleDto.Label;
        ProductCode = networkModuleDto.ModuleType.ToString();
        Type = _onlineDeviceTypes.ContainsKey(onlineDevice.DeviceType) ? _onlineDeviceTypes[onlineDevice.DeviceType] : SharedStrings.NetworkModule;
        SerialNumber = OnlineModulesStrings.OnlineModuleProperties_SerialNumber + " " + networkModuleDto.SerialNumber;
        // A fresh collection keeps a repeated call from adding rows to old ones.
        OnlineDevices = [];

        // A device whose Id equals its online module's id (OwnerId) is top-level. Any other device
        // hangs under the device whose Id matches its OwnerId.
        if(onlineDevice.DeviceType != OnlineDeviceType.NetworkModule)
        {
            foreach(var attachedDevice in networkModuleDto.AttachedDevices.Where(x => x.Id == x.OwnerId))
                OnlineDevices.Add(await InitializeAttachedOnlineDevice(attachedDevice));

            // This loop runs after the top-level pass, so every parent is already in
            // OnlineDevices; a device whose owner is not found is dropped.
            foreach(var attachedDevice in networkModuleDto.AttachedDevices.Where(x => x.Id != x.OwnerId))
            {
                var onlineDeviceRetVal = InitializeOtherDevicesAttachedToOnlineDevice(attachedDevice);

                var paretDevice = OnlineDevices.FirstOrDefault(device => device.Id == attachedDevice.OwnerId);

                if(paretDevice == null) continue;

                paretDevice.OtherDevices.Add(onlineDeviceRetVal);
            }

            // The shown device itself is counted too, e.g., three attached devices give a subtitle
            // of four.
            var appendedDevices = networkModuleDto.AttachedDevices.Count + 1;
            Subtitle = string.Format(SharedStrings.DevicesWithCount, appendedDevices);
        }
        else
        {
            // For a network module, non-top-level devices are listed flat rather than under a
            // parent.
            foreach(var otherDevice in networkModuleDto.AttachedDevices.Where(x => x.Id != x.OwnerId))
            {
                OtherDevices.Add(InitializeOtherDevicesAttachedToOnlineDevice(otherDevice));
            }

            // The shown device is skipped so it does not appear among its own attached devices.
            foreach(var attachedDevice in networkModuleDto.AttachedDevices.Where(x => x.Id == x.OwnerId && x.Id != onlineDevice.Id))
                OnlineDevices.Add(await InitializeAttachedOnlineDevice(attachedDevice));

            // A snapshot passed in by the caller saves this query; otherwise it is fetched by the
            // device's id.
            if(onlineModule == null)
                onlineModule = await _onlineModuleQueries.GetDeviceDisplayInfo(onlineDevice.Id);

            ProgrammingStatus = onlineModule.DisplayState.GetStateText();

            // Unlike the other branch, nothing is added for the shown device.
            var deviceCount = networkModuleDto.AttachedDevices.Count;
            Subtitle = string.Format(SharedStrings.DevicesWithCount, deviceCount);

            // Only this branch sets the relay button text during Initialize.
            InitText();
        }

        IsLoading = false;
    }

    /// <summary>
    /// Builds the button text for the current visibility without flipping it, using the same counts
    /// as ToggleRelays.
    /// </summary>
    public void InitText()
    {
        RelaysButtonText = IsRelaysVisible
            ? string.Format(NetworkModulesStrings.NetworkModuleProperties_HideRelays, Relays.Count(r => r.RelayHasData), Relays.Count)
            : string.Format(NetworkModulesStrings.NetworkModuleProperties_ShowRelays, Relays.Count(r => r.RelayHasData), Relays.Count);
    }

    /// <summary>
    /// Builds a row with no relays and no nested devices; the type lookup throws if the device type
    /// is missing from the map.
    /// </summary>
    private DevicesListViewModel InitializeOtherDevicesAttachedToOnlineDevice(OnlineDeviceInfo attachedDevice) => new()
    {
        Id = attachedDevice.Id,
        Type = _onlineDeviceTypes[attachedDevice.DeviceType],
        ProductCode = EnumToStringConverter.Convert(attachedDevice.ProductCode),
        SerialNumber = OnlineModulesStrings.OnlineModuleProperties_SerialNumber + " " + attachedDevice.DisplayName,
        OtherDevices = [],
        Relays = []
    };

    private async Task<DevicesListViewModel> InitializeAttachedOnlineDevice(OnlineDeviceInfo attachedDevice)
    {
        var onlineDevice = new DevicesListViewModel
        {
            Id = attachedDevice.Id,
            Type = _onlineDeviceTypes[attachedDevice.DeviceType],
            ProductCode = EnumToStringConverter.Convert(attachedDevice.ProductCode),
            SerialNumber = OnlineModulesStrings.OnlineModuleProperties_SerialNumber + " " + attachedDevice.DisplayName,
            OtherDevices = [],
            Relays = []
        };

        // A top-level device is an online module (its id is its own online module's id). When it
        // has no relays, the fallback below is returned with no relays.
        var onlineModule = await _onlineModuleQueries.GetDeviceDisplayInfo(attachedDevice.Id);
        var relays = await _onlineModuleQueries.GetLockDisplayItems(attachedDevice.Id);
        if(relays?.Any() == true)
        {
            // Task.WhenAll runs the premise lookups concurrently and keeps the results in the
            // order of the module's relays.
            onlineDevice.Relays = new ObservableCollection<RelayListViewModel>(await Task.WhenAll(relays.Select(r =>
            {
                // Relay items are joined to display entries where RequestId equals TokenId; a
                // relay with no match gets a null lock and a plain row.
                var relay = onlineModule.Entries.FirstOrDefault(rl => rl.TokenId == r.RequestId);
                return InitRelayListViewModel(r, relay);
            }).ToList()));
            return onlineDevice;
        }

        return new DevicesListViewModel
        {
            Id = attachedDevice.Id,
            Type = _onlineDeviceTypes[attachedDevice.DeviceType],
            ProductCode = EnumToStringConverter.Convert(attachedDevice.ProductCode),
            SerialNumber = OnlineModulesStrings.OnlineModuleProperties_SerialNumber + " " + attachedDevice.DisplayName,
            OtherDevices = [],
            Relays = []
        };
    }

    /// <summary>
    /// Every relay gets a row titled with its label; only the lock branch adds a name, premise,
    /// duration and data flag.
    /// </summary>
    private async Task<RelayListViewModel> InitRelayListViewModel(RelayTransition relay, RelayLockDescriptor? relayLock)
    {
        var relayListViewModel = new RelayListViewModel
        {
            RelayHasData = false,
            RelayListText = string.Format(NetworkModulesStrings.NetworkModuleProperties_RelayTitle, relay.Label)
        };

        // Lock details, and RelayHasData for the button counts, need both a matching lock and
        // a desired state of Active.
        if(relayLock != null && relay.SourceState == RelayState.Active)
        {
            relayListViewModel.RelayListText = string.Format(NetworkModulesStrings.NetworkModuleProperties_RelayLockTitle, relay.Label);
            relayListViewModel.RelayHasData = true;
            // For example, placement "A1" and name "Door" give "A1, Door". Without a placement, only
            // the name is shown.
            relayListViewModel.Name = string.IsNullOrEmpty(relayLock.Tag) ? relayLock.Holder : relayLock.Tag + ", " + relayLock.Holder;
            // The premise name stays null when the lookup returns null.
            var premisesName = await _premiseQueries.GetPremiseAsync(relayLock.ObserverId);
            relayListViewModel.PremisesName = premisesName?.Name;
            // A duration is shown only in relay mode, as seconds, e.g., a Revision of 5 gives "5
            // s"; other modes leave it null.
            relayListViewModel.UnlockDuration = relayLock is { Mode: RelayMode.Relay } ? $"{relayLock.Revision} s" : null;
            // The status text follows TargetState, while the choice of branch depends on
            // SourceState.
            relayListViewModel.RelayStatusText = relay.TargetState == RelayState.Active ? NetworkModulesStrings.NetworkModuleProperties_ActiveRelayLock : NetworkModulesStrings.NetworkModuleProperties_InactiveRelayLock;
        }
        else
        {
            relayListViewModel.RelayStatusText = relay.TargetState == RelayState.Active ? NetworkModulesStrings.NetworkModuleProperties_ActiveRelay : NetworkModulesStrings.NetworkModuleProperties_InactiveRelay;
        }

        return relayListViewModel;
    }

    /// <summary>
    /// The attribute generates a command for the view that opens the user guide through the shared
    /// web helper.
    /// </summary>
    [RelayCommand]
    private void OpenUserGuide() => WebHelper.OpenUserGuide();
}
