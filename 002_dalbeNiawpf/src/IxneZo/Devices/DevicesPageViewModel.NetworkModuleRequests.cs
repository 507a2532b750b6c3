/*
 * Lets the devices page send network-module requests after the user confirms in a dialog. The
 * connection-test and audit-trail flows act on one online device. They resolve its network module
 * id, look up its name for the dialog text and, on confirmation, pass the module id, task type and
 * success text to EnqueueNetworkModuleTask. The delayed audit-trail flow works on lock ids
 * instead. It picks its message from the lock types found in Locks and passes the whole list to
 * SendRequestAuditTrails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.NetworkModules;

namespace dalbeNia.wpf.IxneZo.Devices;

public partial class DevicesPageViewModel : PremisesFilterPage
{
    private async Task RunSendNetworkModuleRequestConnectionTest(List<Guid> onlineDeviceIds)
    {
        // A selection of zero or several devices returns silently, with no dialog.
        if (onlineDeviceIds.Count == 1)
        {
            var onlineDeviceId = onlineDeviceIds[0];
            // The module id is fetched before the dialog is shown, so the fetch runs even when the
            // user then cancels.
            var networkModuleId = await FetchNetworkModuleId(onlineDeviceId);
            // Single throws if OnlineDevices has no entry, or more than one entry, with this id.
            var onlineDeviceName = OnlineDevices.Single(device => device.Id == onlineDeviceId).Name;
            var confirmationMessage = string.Format(DevicesStrings.RequestConnectionTestConfirmation, onlineDeviceName);
            var response = await GenericDialogHandler.ShowConfirmationDialogWithStyledTexts(
                $"{DevicesStrings.RequestConnectionTest}?", confirmationMessage, DevicesStrings.RequestConnectionTestNote, true,
                DevicesStrings.SendRequest, CommonStrings.Cancel);
            if (response)
            {
                await EnqueueNetworkModuleTask(networkModuleId, NetworkModuleTaskType.Test, DevicesStrings.RequestConnectionTestSucceeded, onlineDeviceName);
            }
        }
    }

    private async Task RunSendNetworkModuleAuditTrails(List<Guid> onlineDeviceIds)
    {
        // As with the connection test, only a single selected device is handled.
        if (onlineDeviceIds.Count == 1)
        {
            var onlineDeviceId = onlineDeviceIds[0];
            var networkModuleId = await FetchNetworkModuleId(onlineDeviceId);
            var onlineDeviceName = OnlineDevices.Single(device => device.Id == onlineDeviceId).Name;
            var confirmationMessage = string.Format(DevicesStrings.RequestAuditTrailsForOnlineModuleConfirmation, onlineDeviceName);
            var response = await GenericDialogHandler.ShowConfirmationDialogWithStyledTexts(
                $"{DevicesStrings.RequestAuditTrails}?", confirmationMessage, DevicesStrings.RequestAuditTrailsNote, true,
                DevicesStrings.SendRequest, CommonStrings.Cancel);
            if (response)
            {
                // Audit trails for an online module are requested as the GetRelayLogs task type.
                await EnqueueNetworkModuleTask(networkModuleId, NetworkModuleTaskType.GetRelayLogs, DevicesStrings.RequestAuditTrailsSucceeded, onlineDeviceName);
            }
        }
    }

    private async Task RunSendNetworkModuleDelayedAuditTrails(List<Guid> lockIds)
    {
        if (lockIds.Any())
        {
            // Each check scans Locks once per lock id. A list holding, for example, one S50 and
            // one Relay gets both texts, separated by a blank line.
            var hasS50 = lockIds.Any(lockId => IsS50(lockId));
            var hasRelay = lockIds.Any(lockId => IsRelay(lockId));
            var confirmationMessage = string.Empty;
            if (hasRelay && hasS50)
            {
                confirmationMessage = $"{DevicesStrings.RequestAuditTrailsRelay}." + Environment.NewLine
                                                                                   + Environment.NewLine +
                                      $"{DevicesStrings.RequestAuditTrailsS50}.";
            }
            else if (hasS50)
            {
                confirmationMessage = DevicesStrings.RequestAuditTrailsS50;
            }
            else if (hasRelay)
            {
                confirmationMessage = DevicesStrings.RequestAuditTrailsRelay;
            }

            // If no id matches either type, the message stays empty, but the dialog is still shown
            // and a confirmation sends every id.
            var response = await GenericDialogHandler.ShowConfirmationDialogWithStyledTexts(
                $"{DevicesStrings.RequestAuditTrails}?", confirmationMessage, string.Empty, false,
                DevicesStrings.SendRequest, CommonStrings.Cancel);
            if (response)
            {
                await SendRequestAuditTrails(lockIds);
            }
        }
    }

    private bool IsS50(Guid lockId) => Locks.Any(x => x.LockId == lockId && x.Type == LockType.S50);

    /// <summary>
    /// The or pattern applies only to Type, so a lock counts when its id matches and its type is
    /// Relay or RelayIp.
    /// </summary>
    private bool IsRelay(Guid lockId) => Locks.Any(x => x.LockId == lockId && x.Type is LockType.Relay or LockType.RelayIp);
}
