using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using JaldaTra.Shared.NetworkModules;
using JaldaTra.Shared.OnlineDevices;

namespace dalbeNia.wpf.IxneZo.Devices;
public partial class DevicesPageViewModel : PremisesFilterPage
{
    private async Task RequestReboot(List<Guid> onlineDeviceIds)
    {
        // Only a single selection proceeds; empty or multiple selections do nothing.
        if (onlineDeviceIds.Count != 1)
        {
            return;
        }

        var onlineDeviceId = onlineDeviceIds[0];

        // Single throws if the id is absent or listed twice.
        var onlineDevice = OnlineDevices.Single(onlineDevice => onlineDevice.Id == onlineDeviceId);

        // If the product code matches neither case, both keep these defaults.
        var id = Guid.Empty;
        var deviceName = string.Empty;

        switch (onlineDevice.ProductCode)
        {
            case OnlineDeviceProductCode.NetworkDevice:
                deviceName = (await _onlineDeviceQueries.GetDeviceName(onlineDeviceId)).DeviceName();
                id = onlineDeviceId;
                break;

            case OnlineDeviceProductCode.NetworkModule:
                var module = (await _onlineModuleQueries.GetModuleOnlineDevice(onlineDeviceId));
                // For a module, the dialog receives the owning device's id; Value throws if the
                // module has none.
                id = module.OnlineDeviceId().Value;
                deviceName = module.GetSerialNumber();
                break;
        }

        DateTime? lastRebootTime = null;
        var lastRebootTimeQuery = await _onlineDeviceQueries.GetLastRebootTime(id);
        // lastRebootTime stays null unless a RequestReboot task exists; otherwise it is the latest
        // UTC response time among tasks that have one.
        if (lastRebootTimeQuery.Any(task => task.Type() == NetworkModuleTaskType.Reboot))
        {
            lastRebootTime = lastRebootTimeQuery
                .Where(task => task.ResponseTime() != null)
                .OrderByDescending(rebootTime => rebootTime.ResponseTime()?.ToUniversalTime())
                .FirstOrDefault()
                ?.ResponseTime()?.ToUniversalTime();
        }

        await GenericDialogHandler.ShowRequestRebootDialog(
            _viewModelLocator,
            id,
            onlineDevice.Type(),
            lastRebootTime,
            deviceName);
    }

    private async Task RequestSoftwareUpdate(List<Guid> onlineDeviceIds)
    {
        if (onlineDeviceIds.Count != 1)
        {
            return;
        }

        var onlineDeviceId = onlineDeviceIds[0];

        var NetworkModuleId = await FetchNetworkModuleId(onlineDeviceId);

        var Type = OnlineDevices.Single(onlineDevice => onlineDevice.Id == onlineDeviceId).Type();

        await GenericDialogHandler.ShowRequestSoftwareUpdateDialog(
            _viewModelLocator,
            NetworkModuleId,
            Type);
    }
}
