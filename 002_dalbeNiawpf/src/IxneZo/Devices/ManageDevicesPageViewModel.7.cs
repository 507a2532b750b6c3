using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Devices.Manage;

using JaldaTra.Application;
using JaldaTra.Application.Blocklists;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;

using PhoneNumbers;

namespace dalbeNia.wpf.IxneZo.Devices;

public partial class ManageDevicesPageViewModel : WizardListPageBase<ManageDevicePageViewModel, DeviceInformation>, IDisposable
{
    /// <summary>
    /// Returns without loading anything when the id has no entry in the list or no matching page.
    /// </summary>
    public async Task FillDeviceHeader(Guid deviceHeaderId)
    {
        DeviceModel? device = InitialEntities.SingleOrDefault(device=>device.Id == deviceHeaderId);

        if (device == null)
        {
            return;
        }

        // Devices already fully loaded are not fetched again.
        if (_fullyLoadedDevices.Contains(device.Id))
        {
            return;
        }

        ManageDevicePageViewModel? existingPage = AllPages.SingleOrDefault(page=>page.DeviceGuid == deviceHeaderId);

        if (existingPage is null)
        {
            return;
        }

        DeviceModel fullyLoadedDevice = await FillDeviceHeader(device);

        // Marked only after the fetch returns, so a fetch that throws leaves the device unmarked
        // and a later call tries again.
        _fullyLoadedDevices.Add(device.Id);

        existingPage.Initialize(fullyLoadedDevice, isNew:false);
        existingPage.PageState = IxneZoControlPageState.Existing;
        existingPage.IsDeleteCommandVisible = existingPage.IsPageDeletable;

        //Update Model instance to newer one with the fully loaded data
        int modelIndex = InitialEntities.FindIndex(x=> x.Id == deviceHeaderId);
        // Replaces the partial entry in place, so the device keeps its position in the list.
        InitialEntities[modelIndex] = fullyLoadedDevice;
    }

    private async Task<DeviceModel> FillDeviceHeader(DeviceModel partialDeviceInformation)
    {
        switch (partialDeviceInformation.GetDeviceType())
        {
            case DeviceType.Lock:
            case DeviceType.Padlock:
            case DeviceType.KeySafe:
                var lockResponse = await _lockQueries.GetLock(partialDeviceInformation.Id);

                // Single throws unless exactly one premise matches the lock, while a missing
                // blocklist passes null.
                return DeviceModel.Create(partialDeviceInformation, lockResponse, _premises.Single(x=>x.PremiseId == lockResponse.PremiseId), _blocklists.SingleOrDefault(x=> x.BlocklistId == lockResponse.BlocklistId));
            case DeviceType.OnlineModule:
                var onlineModuleResponse = await _onlineModuleQueries.GetOnlineModule(partialDeviceInformation.Id);

                return DeviceModel.Create(partialDeviceInformation, onlineModuleResponse, _premises, _blocklists.SingleOrDefault(x=> x.BlocklistId == onlineModuleResponse.BlocklistId));
            case DeviceType.OnlineDevice:

                var onlineDeviceResponse = await _onlineDeviceQueries.GetOnlineDevice(partialDeviceInformation.Id);

                var networkModule = onlineDeviceResponse.GetDevices().Where(x=>x.DeviceType != DeviceType.OnlineDevice);

                List<Guid> locksToHandle = new List<Guid>();

                foreach (var device in networkModule)
                {
                    // Connected devices are loaded one at a time, before their entities are read
                    // below.
                    await FetchFullDetails(device.GetDeviceId());

                    locksToHandle.Add(device.GetDeviceId());
                }

                var aaa = locksToHandle.Select(GetEntity);

                // Keeps only connected devices that have a premise, and duplicate premises are not
                // removed.
                var premisesViewModels = aaa.Where(x=>x.GetPremise() is not null).Select(x => x.GetPremise()).Where(x => x.HasValue).ToList();

                return DeviceModel.Create(partialDeviceInformation, onlineDeviceResponse, premisesViewModels);
            default:
                throw new InvalidOperationException($"Given type {partialDeviceInformation.GetDeviceType()} not supported");
        }
    }
}
