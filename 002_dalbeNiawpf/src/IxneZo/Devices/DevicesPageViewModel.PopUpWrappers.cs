/*
 * Parameterless entry points that each read SelectedOnlineDeviceIds at call time and await the
 * matching helper that takes that ID set, so callers need no arguments.
 */
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.IxneZo.Common.Controls.OverflowButtonBar;
using JaldaTra.Application.Locks.Mappers;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.Devices;

public partial class DevicesPageViewModel : PremisesFilterPage
{
    public async Task SendConnectionTestRequestPopup()
    {
        await ShowSendConnectionTestRequestPopup(SelectedOnlineDeviceIds);
    }

    public async Task SendDeviceSetupRefreshPopup()
    {
        await ShowSendDeviceSetupRefreshPopup(SelectedOnlineDeviceIds);
    }

    public async Task SendRebootRequestPopup()
    {
        await ShowSendRebootRequestPopup(SelectedOnlineDeviceIds);
    }

    public async Task SendDiagnosticsLogsRequestPopup()
    {
        await ShowSendDiagnosticsLogsRequestPopup(SelectedOnlineDeviceIds);
    }

    /// <summary>
    /// This parameterless overload does not call itself; passing SelectedOnlineDeviceIds picks the
    /// overload that takes the IDs.
    /// </summary>
    public async Task ShowSendSoftwareUpdateRequestPopup()
    {
        await ShowSendSoftwareUpdateRequestPopup(SelectedOnlineDeviceIds);
    }

    public async Task ClearDevicesFromLock()
    {
        // Unlike the other methods, this one passes the same selection to
        // MarkOnlineDeviceForClearing instead of a Show...Popup helper.
        await MarkOnlineDeviceForClearing(SelectedOnlineDeviceIds);
    }
}
