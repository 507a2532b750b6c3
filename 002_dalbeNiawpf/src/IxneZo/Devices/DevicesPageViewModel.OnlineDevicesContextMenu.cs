/*
 * Builds the right-click menu for one row of the online-devices grid and asks the user before
 * marking a device for clearing. OpenOnlineDevicesContextMenu looks the device up in both the grid
 * rows and the device list, sets each menu item's visibility, header and enabled state from the
 * device's type, product code and pending network-module tasks, and only then opens the menu. It
 * also leaves the device and its task list in fields. MarkDeviceForClearing confirms with a
 * dialog, sends the delete command and reloads the page.
 */
using dalbeNia.wpf.IxneZo.Premises;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using JaldaTra.Shared;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using JaldaTra.Shared.NetworkModules;
using JaldaTra.Shared.OnlineDevices;

namespace dalbeNia.wpf.IxneZo.Devices;

public partial class DevicesPageViewModel : PremisesFilterPage
{
    async Task OpenOnlineDevicesContextMenu(Guid onlineDeviceId)
    {
        // If any menu item is not yet bound, the method returns before opening the menu.
        if (MarkForClearingMenuItem is null
            || RequestMainMenuItem is null
            || RequestAuditTrailsForOnlineDeviceMenuItem is null
            || RequestConnectionTestMenuItem is null
            || RequestDeviceSetupRefreshMenuItem is null
            || RequestRebootMenuItem is null
            || RequestSoftwareUpdateMenuItem is null
            || RequestDiagnosticsLogsMenuItem is null)
            return;

        // The menu items outlive a single opening, so each one is reset here and shown again only
        // when its condition holds; otherwise a previous device's state would carry over.
        MarkForClearingMenuItem.Visibility = Visibility.Collapsed;

        // Single throws unless exactly one row and one device have this id, so the id must already
        // be present in both collections.
        var onlineDeviceGridItem =
            OnlineDevicesGridItems.Single(onlineDeviceItem => onlineDeviceItem.Id == onlineDeviceId);

        var onlineDevice = OnlineDevices.Single(device => device.Id == onlineDeviceId);

        if (onlineDeviceGridItem.Type == SharedStrings.OnlineModule)
        {
            var onlineModule = await _onlineModuleQueries.GetDeviceDisplayInfo(onlineDeviceId);

            if (onlineModule.CanBeMarkedForClearing)
            {
                MarkForClearingMenuItem.Visibility = Visibility.Visible;
            }
        }

        RequestMainMenuItem.Visibility = Visibility.Collapsed;
        RequestSoftwareUpdateMenuItem.Visibility = Visibility.Collapsed;

        var productCode = onlineDevice.ProductCode;

        // Only product codes whose integer value is 0 or 1 get the main and software-update items.
        // For any other code, _pendingRequestMenuDevice and _cachedNetworkModuleTasks keep the
        // values from an earlier opening.
        if ((int)productCode is 0 or 1)
        {
            RequestMainMenuItem.Visibility = Visibility.Visible;
            RequestSoftwareUpdateMenuItem.Visibility = Visibility.Visible;

            _pendingRequestMenuDevice = onlineDevice;

            var networkModuleId = await FetchNetworkModuleId(onlineDeviceId);

            // The task list is replaced on every opening of a matching device.
            _cachedNetworkModuleTasks = await _onlineDeviceQueries.GetNetworkModuleChannels(networkModuleId);

            if (_cachedNetworkModuleTasks.Any(task => task.Kind == NetworkModuleTaskType.Update))
            {
                // If several update tasks are pending, the header shows the scheduled time of the
                // first one in list order.
                var timeStampOfPendingUpdateRequest = _cachedNetworkModuleTasks
                    .First(task => task.Kind == NetworkModuleTaskType.Update).ScheduledTime;
                
                RequestSoftwareUpdateMenuItem.Header =
                    BuildRequestSentWithTimeStampString(DevicesStrings.UpdateRequested, timeStampOfPendingUpdateRequest);

                // With an update already scheduled, the item is disabled so it cannot be requested
                // twice.
                RequestSoftwareUpdateMenuItem.IsEnabled = false;
            }
            else
            {
                RequestSoftwareUpdateMenuItem.Header = DevicesStrings.CheckForUpdates;
                RequestSoftwareUpdateMenuItem.IsEnabled = true;
            }
        }
        
        OnlineDevicesContextMenu.IsOpen = true;
    }

    async Task RefreshOverflowButtonBarIsEnabled()
    {
        var premisesCount = await _premiseQueries.CountPremisesAsync();

        // The overflow button bar is disabled exactly when the count is zero.
        OverflowButtonBarIsEnabled = premisesCount != 0;
    }

    // From DevicesPageViewModel.SignallingAndFirmware.cs: the mark-for-clearing request of the online-devices menu.
    public async Task MarkDeviceForClearing(List<Guid> onlineDeviceIds)
    {
        // Only a single selected id is handled; an empty list or several ids return without a
        // dialog or command.
        if (onlineDeviceIds.Count == 1)
        {
            var onlineDevice = OnlineDevices.Single(d => d.Id == onlineDeviceIds[0]);

            var dialogTitle = DevicesStrings.MarkForClearing + "?";
            var dialogMessageLinePart1 = string.Format(DevicesStrings.MarkForClearingDescription, onlineDevice.Name);
            // The extra note appears only for AH30 devices, and the same test is passed to the
            // dialog as its fourth argument. Other devices get an empty second line.
            var dialogMessageLinePart2 =
                (onlineDevice.ProductCode == OnlineDeviceProductCode.AH30)
                    ? DevicesStrings.MarkForClearingNote
                    : "";

            var answer = await GenericDialogHandler.ShowConfirmationDialogWithStyledTexts(
                dialogTitle,
                dialogMessageLinePart1,
                dialogMessageLinePart2,
                onlineDevice.ProductCode == OnlineDeviceProductCode.AH30,
                DevicesStrings.MarkForClearing,
                CommonStrings.Cancel
            );
            if (!answer)
            {
                return;
            }

            // Runs only after the user confirms; cancelling returns before any command is sent. An in-use
            // module gets a version planned for clearing.
            await _onlineDeviceCommands.DeleteNetworkModule(onlineDevice.Id);

            // The page is reloaded after the command so the grid reflects the change.
            await Refresh();
        }
    }
}
