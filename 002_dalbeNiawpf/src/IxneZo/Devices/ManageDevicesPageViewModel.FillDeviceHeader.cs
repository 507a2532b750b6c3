/*
 * Replaces a partially loaded device in the list with a fully loaded one when its header is
 * filled. The public method looks the device up by id and returns early if the id is unknown,
 * already loaded, or has no page. Otherwise it awaits the private overload, which queries by
 * device type, then reinitializes the existing page and swaps the result into InitialEntities.
 * Recording the id in _fullyLoadedDevices makes later calls for it return without querying again.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Devices.Manage;

using JaldaTra.Application;
using JaldaTra.Application.Blocklists;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.OnlineDevices;

using PhoneNumbers;

namespace dalbeNia.wpf.IxneZo.Devices;

public partial class ManageDevicesPageViewModel : WizardListPageBase<ManageDevicePageViewModel, DeviceInformation>, IDisposable
{
    public async Task FillDeviceHeader(Guid deviceHeaderId)
    {
        DeviceInformation? device = InitialEntities.SingleOrDefault(device=>device.Id == deviceHeaderId);

        if (device == null)
        {
            return;
        }

        // Already loaded devices are skipped, so each device is queried at most once through this
        // path.
        if (_fullyLoadedDevices.Contains(device.Id))
        {
            return;
        }

        ManageDevicePageViewModel? existingPage = AllPages.SingleOrDefault(page=>page.PageId == deviceHeaderId);

        if (existingPage is null)
        {
            return;
        }

        DeviceInformation fullyLoadedDevice = await FillDeviceHeader(device);

        // The id is recorded only after the load returns; if the query throws, the id stays
        // unmarked and a later call queries again.
        _fullyLoadedDevices.Add(device.Id);

        existingPage.Initialize(fullyLoadedDevice, isNew:false);
        existingPage.PageState = IxneZoControlPageState.Existing;
        existingPage.IsDeleteCommandVisible = existingPage.IsPageDeletable;

        //Update Model instance to newer one with the fully loaded data
        int modelIndex = InitialEntities.FindIndex(x=> x.Id == deviceHeaderId);
        // Replacing the list entry makes later lookups by id, such as GetEntity, see the loaded
        // data instead of the partial record.
        InitialEntities[modelIndex] = fullyLoadedDevice;
    }

    private async Task<DeviceInformation> FillDeviceHeader(DeviceInformation partialDeviceInformation)
    {
        switch (partialDeviceInformation.DeviceType)
        {
            case DeviceType.S50:
            case DeviceType.Hybrid:
            case DeviceType.Maximus:
                var lockResponse = await _lockQueries.GetLockById(partialDeviceInformation.Id);

                // Single throws unless exactly one premise matches, while a missing blocklist just
                // passes null.
                return DeviceInformation.CreateFromBlocklistDevice(partialDeviceInformation, lockResponse, _premises.Single(x=>x.Id == lockResponse.Premise.Id), _blocklists.SingleOrDefault(x=> x.Id == lockResponse.BlocklistId));
            case DeviceType.OnlineModule:
                var onlineModuleResponse = await _onlineModuleQueries.GetDeviceDisplayInfo(partialDeviceInformation.Id);

                return DeviceInformation.CreateFromModuleSource(partialDeviceInformation, onlineModuleResponse, _premises, _blocklists.SingleOrDefault(x=> x.Id == onlineModuleResponse.OwnerId));
            case DeviceType.NetworkModule:

                var onlineDeviceResponse = await _onlineDeviceQueries.GetNetworkModuleDetails(partialDeviceInformation.Id);

                // Excluding attached network modules keeps the recursive fill below from loading
                // other network modules.
                var networkModule = onlineDeviceResponse.AttachedDevices.Where(x=>x.DeviceType != OnlineDeviceType.NetworkModule);

                List<Guid> locksToHandle = new List<Guid>();

                foreach (var device in networkModule)
                {
                    // Each attached device is filled first so GetEntity below reads loaded data;
                    // ids absent from InitialEntities are returned from early.
                    await FillDeviceHeader(device.Id);

                    locksToHandle.Add(device.Id);
                }

                var aaa = locksToHandle.Select(GetEntity);

                // Keeps only connected devices that carry online-module information.
                var moduleSegments = aaa.Where(x => x.OnlineModuleInformation is not null).Select(x => x.OnlineModuleInformation!).ToList();

                return DeviceInformation.CreateFromDeviceSource(partialDeviceInformation, onlineDeviceResponse, moduleSegments);
            default:
                // Unsupported types throw here, so the public method neither marks the id nor
                // updates the page.
                throw new InvalidOperationException($"Given type {partialDeviceInformation.DeviceType} not supported");
        }
    }
}
