/*
 * Opens the reboot and software-update request dialogs for one selected online device. Both
 * handlers look up the selection in OnlineDevices and, through FetchNetworkModuleId, resolve a
 * network module id, which they pass to GenericDialogHandler. The reboot path also queries that
 * module's tasks to show a last reboot time.
 */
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
        // Only a selection of exactly one device opens a dialog; an empty or multiple selection
        // returns silently.
        if (onlineDeviceIds.Count != 1)
        {
            return;
        }

        var onlineDeviceId = onlineDeviceIds[0];

        // Single throws if no device, or more than one, has this id.
        var onlineDevice = OnlineDevices.Single(onlineDevice => onlineDevice.Id == onlineDeviceId);

        var id = Guid.Empty;
        var deviceName = string.Empty;

        // Any other device type leaves the id as Guid.Empty and the name empty.
        switch (onlineDevice.DeviceType)
        {
            case OnlineDeviceType.NetworkModule:
                deviceName = onlineDevice.Name;
                id = onlineDeviceId;
                break;

            case OnlineDeviceType.OnlineModule:
                // For a module, the dialog receives the id of the network module it hangs on.
                id = await FetchNetworkModuleId(onlineDeviceId);
                deviceName = onlineDevice.Name;
                break;
        }

        DateTime? lastRebootTime = null;
        var lastRebootTimeQuery = await _onlineDeviceQueries.GetNetworkModuleChannels(id);
        // The last reboot time stays null unless at least one reboot task exists. It is then the
        // newest time among all returned tasks with a time, converted to UTC.
        if (lastRebootTimeQuery.Any(task => task.Kind == NetworkModuleTaskType.Reboot))
        {
            lastRebootTime = lastRebootTimeQuery
                .Where(task => task.Info?.Time != null)
                .OrderByDescending(rebootTime => rebootTime.Info?.Time?.ToUniversalTime())
                .FirstOrDefault()
                ?.Info?.Time?.ToUniversalTime();
        }

        // No online-device record carries a time zone; the dialog treats an unknown zone as the
        // user's own.
        await GenericDialogHandler.ShowRequestRebootDialog(
            _viewModelLocator,
            id,
            deviceName,
            lastRebootTime,
            string.Empty);
    }

    private async Task RequestSoftwareUpdate(List<Guid> onlineDeviceIds)
    {
        if (onlineDeviceIds.Count != 1)
        {
            return;
        }

        var onlineDeviceId = onlineDeviceIds[0];

        // The update dialog always gets the resolved network module id, even for a network module
        // selection.
        var NetworkModuleId = await FetchNetworkModuleId(onlineDeviceId);

        var Type = OnlineDevices.Single(onlineDevice => onlineDevice.Id == onlineDeviceId).Name;

        await GenericDialogHandler.ShowRequestSoftwareUpdateDialog(
            _viewModelLocator,
            NetworkModuleId,
            Type);
    }
}
