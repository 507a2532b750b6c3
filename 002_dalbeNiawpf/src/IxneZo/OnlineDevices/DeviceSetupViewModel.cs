using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.OnlineDevices.NetworkModuleProperties;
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
    private readonly IOnlineModuleQueries _onlineModuleQueries;
    private readonly IPremiseQueries _premiseQueries;
    /// <summary>
    /// Maps each product code to its display type. Indexing it with a code that has no entry throws
    /// KeyNotFoundException, so every attached device type must appear here.
    /// </summary>
    private readonly Dictionary<OnlineDeviceProductCode, string> _onlineDeviceTypes = new()
    {
        { OnlineDeviceProductCode.NetworkModule, SharedStrings.OnlineModule },
        { OnlineDeviceProductCode.OnlineDeviceBox, SharedStrings.OnlineModule },
        { OnlineDeviceProductCode.NetworkModuleLite, SharedStrings.OnlineModule },
        { OnlineDeviceProductCode.NetworkReader, CommonStrings.Reader },
        { OnlineDeviceProductCode.NetworkReaderExpert, CommonStrings.Reader },
        { OnlineDeviceProductCode.NetworkReaderNordic, CommonStrings.Reader },
        { OnlineDeviceProductCode.NetworkReaderAdvanced, CommonStrings.Reader },
        { OnlineDeviceProductCode.NetworkReaderLpu, CommonStrings.Reader },
        { OnlineDeviceProductCode.NetworkReaderSmartLinx, CommonStrings.Reader },
        { OnlineDeviceProductCode.NetworkReaderLocky500F, CommonStrings.Reader }
    };

    [ObservableProperty] private string? _name;
    [ObservableProperty] private string? _productCode;
    [ObservableProperty] private string? _type;
    [ObservableProperty] private string? _serialNumber;
    [ObservableProperty] private string? _programmingStatus;
    [ObservableProperty] private ObservableCollection<DevicesListViewModel> _onlineDevices = [];
    [ObservableProperty] private ObservableCollection<DevicesListViewModel> _otherDevices = [];
    [ObservableProperty] private bool _showRelaysButton;
    [ObservableProperty] private string? _relaysButtonText;
    [ObservableProperty] private bool _isRelaysVisible;

    /// <summary>
    /// The relay counts in the button text come from this collection, not from the relays loaded
    /// per device in Initialize.
    /// </summary>
    public DeviceSetupViewModel(IOnlineModuleQueries onlineModuleQueries, IPremiseQueries premiseQueries, IReadOnlyCollection<RelayListViewModel> relays)
    {
        _onlineModuleQueries = onlineModuleQueries;
        _premiseQueries = premiseQueries;
        Relays = relays;
        Title = NetworkModulesStrings.NetworkModuleProperties_DeviceSetup;
        // Stays true until Initialize completes.
        IsLoading = true;
        IsActive = false;
    }

    [RelayCommand]
    public virtual void ToggleRelays()
    {
        IsRelaysVisible = !IsRelaysVisible;
        // Both texts take the number of relays with lock data and the total. For example, 2 of 4
        // relays with a lock gives the arguments 2 and 4.
        RelaysButtonText = IsRelaysVisible
            ? string.Format(NetworkModulesStrings.NetworkModuleProperties_HideRelays,
                Relays.Count(r => r.RelayHasData),
                Relays.Count)
            : string.Format(NetworkModulesStrings.NetworkModuleProperties_ShowRelays,
                Relays.Count(r => r.RelayHasData),
                Relays.Count);
    }

    public async Task Initialize(NetworkModuleDto networkModuleDto, OnlineDeviceDto onlineDevice, OnlineModuleResult? onlineModule)
    {
        Name = networkModuleDto.Name;
        ProductCode = networkModuleDto.ProductCode.ToString();
        Type = _onlineDeviceTypes.ContainsKey(networkModuleDto.ProductCode) ? _onlineDeviceTypes[onlineDevice.ProductCode] : SharedStrings.NetworkModule;
        SerialNumber = OnlineModulesStrings.OnlineModuleProperties_SerialNumber + " " + networkModuleDto.SerialNumber;
        OnlineDevices = [];

        // A device whose DeviceId equals its ParentDeviceId is top-level. Any other device hangs
        // under the device whose Id matches its ParentDeviceId.
        if(onlineDevice.ProductCode != OnlineDeviceProductCode.NetworkModule)
        {
            // Top-level devices must be added before the next loop, which looks up parents among
            // them.
            foreach(var attachedDevice in networkModuleDto.AttachedDevices.Where(x => x.DeviceId == x.ParentDeviceId))
                OnlineDevices.Add(await InitializeAttachedOnlineDevice(attachedDevice));

            foreach(var attachedDevice in networkModuleDto.AttachedDevices.Where(x => x.DeviceId != x.ParentDeviceId))
            {
                var onlineDeviceRetVal = InitializeOtherDevicesAttachedToOnlineDevice(attachedDevice);

                var paretDevice = OnlineDevices.FirstOrDefault(device => device.Id == attachedDevice.ParentDeviceId);

                // A child whose parent is not among the top-level devices is dropped.
                if(paretDevice == null) continue;

                paretDevice.OtherDevices.Add(onlineDeviceRetVal);
            }

            // The +1 counts the device itself. For example, 3 attached devices show as 4.
            var appendedDevices = networkModuleDto.AttachedDevices.Count + 1;
            Subtitle = string.Format(SharedStrings.DevicesWithCount, appendedDevices);
        }
        else
        {
            foreach(var otherDevice in networkModuleDto.AttachedDevices.Where(x => x.DeviceId != x.ParentDeviceId))
            {
                OtherDevices.Add(InitializeOtherDevicesAttachedToOnlineDevice(otherDevice));
            }

            // Leaves out the device being shown, so it is not listed as its own attached device.
            foreach(var attachedDevice in networkModuleDto.AttachedDevices.Where(x => x.DeviceId == x.ParentDeviceId && x.DeviceId != onlineDevice.Id))
                OnlineDevices.Add(await InitializeAttachedOnlineDevice(attachedDevice));

            // Queried only when the caller did not pass the module in.
            if(onlineModule == null)
                onlineModule = await _onlineModuleQueries.GetOnlineModuleById(onlineDevice.Id);

            ProgrammingStatus = onlineModule.SocketStatus.GetProgrammingStatusText();

            var deviceCount = networkModuleDto.AttachedDevices.Count;
            Subtitle = string.Format(SharedStrings.DevicesWithCount, deviceCount);

            // Only this branch sets the button text. In the other branch it stays null until
            // ToggleRelays runs.
            InitText();
        }

        IsLoading = false;
    }

    /// <summary>
    /// Sets the same text as ToggleRelays but keeps the current visibility.
    /// </summary>
    public void InitText()
    {
        RelaysButtonText = IsRelaysVisible
            ? string.Format(NetworkModulesStrings.NetworkModuleProperties_HideRelays, Relays.Count(r => r.RelayHasData), Relays.Count)
            : string.Format(NetworkModulesStrings.NetworkModuleProperties_ShowRelays, Relays.Count(r => r.RelayHasData), Relays.Count);
    }

    private DevicesListViewModel InitializeOtherDevicesAttachedToOnlineDevice(IAttachedDevice attachedDevice) => new()
    {
        Id = attachedDevice.DeviceId,
        Type = _onlineDeviceTypes[attachedDevice.DeviceType],
        ProductCode = EnumToStringConverter.Convert(attachedDevice.DeviceType),
        SerialNumber = OnlineModulesStrings.OnlineModuleProperties_SerialNumber + " " + attachedDevice.SerialNumber,
        OtherDevices = [],
        Relays = []
    };

    private async Task<DevicesListViewModel> InitializeAttachedOnlineDevice(IAttachedDevice attachedDevice)
    {
        var onlineDevice = new DevicesListViewModel
        {
            Id = attachedDevice.DeviceId,
            Type = _onlineDeviceTypes[attachedDevice.DeviceType],
            ProductCode = EnumToStringConverter.Convert(attachedDevice.DeviceType),
            SerialNumber = OnlineModulesStrings.OnlineModuleProperties_SerialNumber + " " + attachedDevice.SerialNumber,
            OtherDevices = [],
            Relays = []
        };

        // Relays are loaded only when the two serials match. Otherwise, or when there are no
        // relays, the fallback below is returned with no relays and the Sydeto serial number.
        if(attachedDevice.SerialNumber == attachedDevice.SydetoSerialNumber)
        {
            var onlineModule = await _onlineModuleQueries.GetOnlineModuleById(attachedDevice.DeviceId);
            if(onlineModule.Relays?.Any() == true)
            {
                // Task.WhenAll runs the premise lookups concurrently and keeps the results in the
                // order of onlineModule.Relays.
                onlineDevice.Relays = new ObservableCollection<RelayListViewModel>(await Task.WhenAll(onlineModule.Relays.Select(r =>
                {
                    // Null when no lock is bound to this relay. The relay is then shown without
                    // lock details.
                    var relay = onlineModule.RelayLocks.FirstOrDefault(rl => rl.RelayId == r.RelayId);
                    return InitRelayListViewModel(r, relay);
                }).ToList()));
                return onlineDevice;
            }
        }

        return new DevicesListViewModel
        {
            Id = attachedDevice.DeviceId,
            Type = _onlineDeviceTypes[attachedDevice.DeviceType],
            ProductCode = EnumToStringConverter.Convert(attachedDevice.DeviceType),
            SerialNumber = OnlineModulesStrings.OnlineModuleProperties_SerialNumber + " " + attachedDevice.SydetoSerialNumber,
            OtherDevices = [],
            Relays = []
        };
    }

    private async Task<RelayListViewModel> InitRelayListViewModel(Relay relay, RelayLock? relayLock)
    {
        var relayListViewModel = new RelayListViewModel
        {
            RelayHasData = false,
            RelayListText = string.Format(NetworkModulesStrings.NetworkModuleProperties_RelayTitle, relay.SydetoSerial)
        };

        // Lock details, and RelayHasData for the button counts, need both a matching lock and
        // LockState On.
        if(relayLock != null && relay.LockState == RelayState.On)
        {
            relayListViewModel.RelayListText = string.Format(NetworkModulesStrings.NetworkModuleProperties_RelayLockTitle, relay.SydetoSerial);
            relayListViewModel.RelayHasData = true;
            // For example, serial "A1" and name "Door" give "A1, Door". Without a serial, only the
            // name is shown.
            relayListViewModel.Name = string.IsNullOrEmpty(relayLock.SydetoSerial) ? relayLock.Name : relayLock.SydetoSerial + ", " + relayLock.Name;
            var premisesName = await _premiseQueries.GetPremiseById(relayLock.PremiseId);
            relayListViewModel.PremisesName = premisesName.Name;
            // Only Normal mode shows a duration. For example, 5 gives "5 s".
            relayListViewModel.UnlockDuration = relayLock is { Mode: RelayMode.Normal } ? $"{relayLock.UnlockDuration} s" : null;
            relayListViewModel.RelayStatusText = relay.State == RelayState.On ? NetworkModulesStrings.NetworkModuleProperties_ActiveRelayLock : NetworkModulesStrings.NetworkModuleProperties_InactiveRelayLock;
        }
        else
        {
            relayListViewModel.RelayStatusText = relay.State == RelayState.On ? NetworkModulesStrings.NetworkModuleProperties_ActiveRelay : NetworkModulesStrings.NetworkModuleProperties_InactiveRelay;
        }

        return relayListViewModel;
    }

    [RelayCommand]
    private void OpenUserGuide() => WebHelper.OpenUserGuide();
}
