/*
 * Part of the devices page view model that holds the network grid search and fills the request
 * context menu for one pending device. FeedFlyoutDataGridText stores the search text and refreshes
 * under IsBusy. HandleAvailableRequestMenuActions needs _pendingRequestMenuDevice and
 * _cachedNetworkModuleTasks set beforehand. It may refetch the device, then sets each request item
 * from the cached tasks: if a task of the matching kind exists, the item shows a "requested"
 * header with that task's time and is disabled; otherwise it shows its plain header and is
 * enabled.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using dalbeNia.wpf.IxneZo.Common;
using JaldaTra.Shared.NetworkModules;

namespace dalbeNia.wpf.IxneZo.Devices;

public partial class DevicesPageViewModel : PremisesFilterPage
{
    protected async Task FeedFlyoutDataGridText(string searchText)
    {
        // The text is stored before Refresh so the refresh that follows filters by it.
        NetworkGridSearchText = searchText;
        IsBusy = true;
        await Refresh();
        IsBusy = false;
    }

    /// <summary>
    /// Being async void, it cannot be awaited, and the menu items change only after any device
    /// fetch completes.
    /// </summary>
    private async void HandleAvailableRequestMenuActions()
    {
        // With no pending device or no cached tasks, the method leaves every menu item exactly as
        // it was.
        if (_pendingRequestMenuDevice == null)
            return;
        if (_cachedNetworkModuleTasks == null)
            return;

        var menuDevice = _pendingRequestMenuDevice;
        // When diagnostics are not active, the device is fetched again by name, and
        // later checks use that fresh state. Single throws if the search returns no module or more
        // than one.
        if (menuDevice.Diagnostics != JaldaTra.Shared.NetworkModules.DiagnosticsState.Active)
        {
            menuDevice = (await _onlineDeviceQueries.GetNetworkModules(new JaldaTra.Domain.NetworkModules.Get.NetworkModuleQueryParameters
            {
                Search = _pendingRequestMenuDevice.Name
            })).Single();
            // Storing the fetched device keeps the field in step with the state the rest of this
            // method uses.
            _pendingRequestMenuDevice = menuDevice;
        }

        var tasks = _cachedNetworkModuleTasks;

        // Visibility is reset before HandleDiagnostics runs, so any change that call makes to
        // these items is applied after the reset rather than overwritten by it.
        RequestAuditTrailsForOnlineDeviceMenuItem.Visibility = System.Windows.Visibility.Visible;
        RequestConnectionTestMenuItem.Visibility = System.Windows.Visibility.Visible;
        RequestDeviceSetupRefreshMenuItem.Visibility = System.Windows.Visibility.Visible;
        RequestRebootMenuItem.Visibility = System.Windows.Visibility.Visible;
        RequestDiagnosticsLogsMenuItem.Visibility = System.Windows.Visibility.Collapsed;

        HandleDiagnostics(menuDevice);

        // Connection test
        if (tasks.Any(task => task.Kind == JaldaTra.Shared.NetworkModules.NetworkModuleTaskType.Test))
        {
            // Any guarantees a match, so First cannot throw here; with several Test tasks, the
            // first in list order supplies the time.
            var connectionTestRequest = tasks.First(task => task.Kind == JaldaTra.Shared.NetworkModules.NetworkModuleTaskType.Test).ScheduledTime;
            RequestConnectionTestMenuItem.Header = BuildRequestSentWithTimeStampString(DevicesStrings.ConnectionTestRequested, connectionTestRequest);
            RequestConnectionTestMenuItem.IsEnabled = false;
        }
        else
        {
            RequestConnectionTestMenuItem.Header = DevicesStrings.ConnectionTest;
            RequestConnectionTestMenuItem.IsEnabled = true;
        }

        // Device setup refresh
        if (tasks.Any(task => task.Kind == JaldaTra.Shared.NetworkModules.NetworkModuleTaskType.Setup))
        {
            var refreshSetupRequest = tasks.First(task => task.Kind == JaldaTra.Shared.NetworkModules.NetworkModuleTaskType.Setup).ScheduledTime;
            RequestDeviceSetupRefreshMenuItem.Header = BuildRequestSentWithTimeStampString(DevicesStrings.DeviceSetupRefreshRequested, refreshSetupRequest);
            RequestDeviceSetupRefreshMenuItem.IsEnabled = false;
        }
        else
        {
            RequestDeviceSetupRefreshMenuItem.Header = DevicesStrings.DeviceSetupRefresh;
            RequestDeviceSetupRefreshMenuItem.IsEnabled = true;
        }

        // Audit trails
        if (tasks.Any(task => task.Kind == JaldaTra.Shared.NetworkModules.NetworkModuleTaskType.GetRelayLogs))
        {
            var auditTrailRequest = tasks.First(task => task.Kind == JaldaTra.Shared.NetworkModules.NetworkModuleTaskType.GetRelayLogs).ScheduledTime;
            RequestAuditTrailsForOnlineDeviceMenuItem.Header = BuildRequestSentWithTimeStampString(DevicesStrings.AuditTrailsRequested, auditTrailRequest);
            RequestAuditTrailsForOnlineDeviceMenuItem.IsEnabled = false;
        }
        else
        {
            RequestAuditTrailsForOnlineDeviceMenuItem.Header = JaldaTra.Shared.SharedStrings.AuditTrails;
            RequestAuditTrailsForOnlineDeviceMenuItem.IsEnabled = true;
        }

        // Reboot
        if (tasks.Any(task => task.Kind == JaldaTra.Shared.NetworkModules.NetworkModuleTaskType.Reboot))
        {
            // The reboot header prefers Info.Time and falls back to ScheduledTime; if either Info
            // or Info.Time is null, the fallback branch runs.
            DateTime? rebootRequestDateTime = null;
            var rebootTask = tasks.First(task => task.Kind == JaldaTra.Shared.NetworkModules.NetworkModuleTaskType.Reboot);
            rebootRequestDateTime = rebootTask?.Info?.Time;
            if (rebootRequestDateTime.HasValue)
            {
                RequestRebootMenuItem.Header = BuildRequestSentWithTimeStampString(DevicesStrings.EditRequestedReboot, rebootRequestDateTime.Value);
            }
            else
            {
                // This repeats the earlier lookup and returns the same task as rebootTask, so its
                // ScheduledTime is used.
                var rebootCreatedAt = tasks.First(task => task.Kind == JaldaTra.Shared.NetworkModules.NetworkModuleTaskType.Reboot).ScheduledTime;
                RequestRebootMenuItem.Header = BuildRequestSentWithTimeStampString(DevicesStrings.EditRequestedReboot, rebootCreatedAt);
            }
        }
        else
        {
            // Neither reboot branch sets IsEnabled, so the reboot item keeps whatever enabled
            // state it already had.
            RequestRebootMenuItem.Header = DevicesStrings.Reboot;
        }

        // Diagnostics logs
        var diagnosticsState = menuDevice.Diagnostics;
        bool showDiagnosticsLogsMenuItem = false;
        // The diagnostics item's header and enabled state are updated only in the
        // Active and PendingDeactivation states. In any other state they keep their previous
        // values.
        if (diagnosticsState is JaldaTra.Shared.NetworkModules.DiagnosticsState.Active or JaldaTra.Shared.NetworkModules.DiagnosticsState.PendingDeactivation)
        {
            showDiagnosticsLogsMenuItem = true;
        }

        // Leaving here skips only the header and enabled updates; the diagnostics item's
        // visibility in this method stays as set by the earlier reset and HandleDiagnostics.
        if (!showDiagnosticsLogsMenuItem)
            return;
        // Same pattern as the other items: a pending DiagnosticsLogs task disables the item and
        // shows its ScheduledTime, otherwise the plain header is enabled.
        if (tasks.Any(task => task.Kind == JaldaTra.Shared.NetworkModules.NetworkModuleTaskType.DiagnosticsLogs))
        {
            var diagnosticsLogRequest = tasks.First(task => task.Kind == JaldaTra.Shared.NetworkModules.NetworkModuleTaskType.DiagnosticsLogs).ScheduledTime;
            RequestDiagnosticsLogsMenuItem.Header = BuildRequestSentWithTimeStampString(DevicesStrings.DiagnosticsLogsRequested, diagnosticsLogRequest);
            RequestDiagnosticsLogsMenuItem.IsEnabled = false;
        }
        else
        {
            RequestDiagnosticsLogsMenuItem.Header = DevicesStrings.DiagnosticsLogs;
            RequestDiagnosticsLogsMenuItem.IsEnabled = true;
        }
    }
}
