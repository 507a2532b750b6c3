/*
 * Handles two single-device actions on the devices page: asking a device's network module to
 * refresh its setup, and requesting diagnostics. Both act only when exactly one device ID is
 * passed. Each looks up the network module ID first, asks the user to confirm in a dialog, and
 * returns early if the user cancels. A setup refresh enqueues a Setup task for the module. A
 * diagnostics request calls _onlineDeviceCommands and shows the mapped result as a snackbar.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Xaml;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using dalbeNia.wpf.IxneZo.Devices.Diagnostics;
using dalbeNia.wpf.IxneZo.Devices.Mappers;
using dalbeNia.wpf.IxneZo.Devices;
using dalbeNia.wpf.IxneZo.Messages;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.NetworkModules;
namespace dalbeNia.wpf.IxneZo.Devices
{
    public partial class DevicesPageViewModel : PremisesFilterPage
    {
        private async Task RequestDeviceSetupRefresh(List<Guid> onlineDeviceIds)
        {
            // With zero or several IDs nothing happens. The module ID is fetched before the dialog
            // opens, so that lookup runs even when the user then cancels.
            if (onlineDeviceIds.Count == 1)
            {
                Guid onlineDeviceId = onlineDeviceIds[0];
                Guid networkModuleId = await FetchNetworkModuleId(onlineDeviceId);
                // Single throws if OnlineDevices holds no device, or more than one device, with
                // this ID.
                string deviceName = OnlineDevices.Single(device => device.Id == onlineDeviceId).Name;
                string confirmationText = string.Format(DevicesStrings.RequestDeviceSetupRefreshConfirmation, deviceName);
                if (!await GenericDialogHandler.ShowConfirmationDialogWithStyledTexts(DevicesStrings.RequestDeviceSetupRefresh + "?", confirmationText, DevicesStrings.RequestDeviceSetupRefreshNote, true, DevicesStrings.SendRequest, CommonStrings.Cancel))
                {
                    return;
                }
                await EnqueueNetworkModuleTask(networkModuleId, NetworkModuleTaskType.Setup, DevicesStrings.RequestDeviceSetupRefreshSucceeded, deviceName);
            }
        }
        private async Task RequestDiagnostics(List<Guid> onlineDeviceIds)
        {
            if (onlineDeviceIds.Count == 1)
            {
                Guid onlineDeviceId = onlineDeviceIds[0];
                Guid networkModuleId = await FetchNetworkModuleId(onlineDeviceId);
                // The device held in _pendingRequestMenuDevice is used when its ID matches;
                // otherwise the device is looked up in OnlineDevices, with the same Single rule as
                // above.
                OnlineDevice device = _pendingRequestMenuDevice != null && _pendingRequestMenuDevice.Id == onlineDeviceId
                    ? _pendingRequestMenuDevice
                    : OnlineDevices.Single(onlineDevice => onlineDevice.Id == onlineDeviceId);
                var confirmationData = DevicesDiagnosticsMappers.ToConfirmationData(device);
                // A default mapping result ends the request without any dialog.
                if (confirmationData == default)
                {
                    return;
                }
                bool confirmed;
                // When diagnostics are already active, the dialog also shows the device type, the
                // name and the time left from GetTimeLeft. Otherwise a styled confirmation with an
                // empty note is shown.
                if (device.Diagnostics == DiagnosticsState.Active)
                {
                    confirmed = await GenericDialogHandler.ShowDiagnosticsConfirmationDialog(confirmationData.Question, confirmationData.ConfirmationText, DevicesStrings.SendRequest, CommonStrings.Cancel, device.DeviceType, device.Name, DevicesDiagnosticsMappers.GetTimeLeft(device));
                }
                else
                {
                    confirmed = await GenericDialogHandler.ShowConfirmationDialogWithStyledTexts(confirmationData.Question, confirmationData.ConfirmationText, string.Empty, false, DevicesStrings.SendRequest, CommonStrings.Cancel);
                }
                if (!confirmed)
                {
                    return;
                }
                var result = await _onlineDeviceCommands.GetNetworkModule(networkModuleId, device);
                string message = DevicesDiagnosticsMappers.ToActionMessage(result);
                Messenger.Send(new ShowSnackbarMessage(message, false, TimeSpan.FromSeconds(UserInterfaceConstants.DefaultSnackbarDuration)));
            }
        }
    }
}
