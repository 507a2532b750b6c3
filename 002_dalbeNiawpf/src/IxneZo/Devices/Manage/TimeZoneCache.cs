/*
 * Finds a network module's time zone id from the matching manage-device page. A page being created
 * or edited answers from its unsaved combo box selection. Any other page asks the network module
 * service and stores the answer as that page's selection.
 */
using dalbeNia.wpf.Controls.Wizard;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.Devices.Manage;

public class TimeZoneCache(INetworkModuleService onlineDeviceQueries, List<ManageDevicePageViewModel> devices)
    : ITimeZoneCache
{
    private readonly INetworkModuleService _onlineDeviceQueries = onlineDeviceQueries;
    private readonly List<ManageDevicePageViewModel> _devices = devices;

    [UsedImplicitly]
    public async Task<string?> GetTimeZoneIdAsync(Guid networkModuleId)
    {
        // SingleOrDefault gives null when no page matches and throws when two pages share the same
        // PageId.
        var managePage = _devices.SingleOrDefault(_ => _.PageId == networkModuleId);

        if (managePage is null) return null;

        // In Edit or New state the user's pending choice wins, and no service call is made.
        if (managePage.PageState is IxneZoControlPageState.Edit or IxneZoControlPageState.New)
            return managePage.SelectedDevicePageViewModel.SelectedTimeZoneComboBoxItem?.TimeZoneId;

        // The network module's details carry its time zone id (NetworkModuleConfig.TimeZoneId,
        // mapped from NetworkModuleDto.TimeZoneId).
        var timeZone = await _onlineDeviceQueries.GetNetworkModuleDetails(networkModuleId);
        // The fetched id is written back as the page's selected item, created with false as its
        // second argument.
        managePage.SelectedDevicePageViewModel.SelectedTimeZoneComboBoxItem =
            new TimeZoneComboBoxItemViewModel(timeZone.TimeZoneId, false);

        return timeZone.TimeZoneId;
    }
}
