/*
 * Loads device header details and prepares premise and time-zone data for the device management
 * wizard. Both FetchDetails overloads await FillDeviceHeader and turn an HttpRequestException into
 * a network-error snackbar; the page overload also sets that page's busy flag around the call.
 * InitializeNodeViewer converts premises into nodes and links before enabling the premises filter.
 */
using System.Net.Http;
using System.Windows;
using CommunityToolkit.Mvvm.Input;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Devices.Manage;
using dalbeNia.wpf.IxneZo.Premises.Mappers;
using JaldaTra.Presentation.NodeEditor;

namespace dalbeNia.wpf.IxneZo.Devices;

public partial class ManageDevicesPageViewModel : WizardListPageBase<ManageDevicePageViewModel, DeviceInformation>, IDisposable
{
    private async Task InitializeNodeViewer()
    {
        List<NodeViewModel> nodes = _premises.Select(PremiseToNodeViewModel).ToList();
        await NodeViewerViewModel.InitializeAsync(nodes, PremiseMappers.ToNodeLinkList(_premises));
        // The filter is enabled only after the node viewer has finished initializing.
        IsPremisesFilterEnabled = true;
    }

    /// <summary>
    /// Being async void, callers cannot await this or observe its exceptions.
    /// </summary>
    private async void FetchDetails(Guid deviceHeaderId)
    {
        try
        {
            await FillDeviceHeader(deviceHeaderId);
        }
        catch (HttpRequestException)
        {
            _snackbarController.ShowSnackbar(CommonStrings.NetworkError);
        }
    }

    private async void FetchDetails(ManageDevicePageViewModel page)
    {
        page.SelectedDevicePageViewModel.IsBusy = true;
        try
        {
            await FillDeviceHeader(page.PageId);
        }
        catch (HttpRequestException)
        {
            _snackbarController.ShowSnackbar(CommonStrings.NetworkError);
        }
        // Runs after success or after a caught HttpRequestException.
        page.SelectedDevicePageViewModel.IsBusy = false;
    }

    private async Task FetchTimeZoneComboSelectableItems()
    {
        List<TimeZoneMapping> timeZones = await _premiseQueries.GetPremiseTimeZonesAsync();
        List<TimeZoneComboBoxItemViewModel> selectableTimeZones = timeZones
            .Select(x => new TimeZoneComboBoxItemViewModel(x.Iana, false))
            .OrderBy(x => x.TimeZoneId)
            .ToList();

        // Added after sorting, so this empty entry always comes last.
        selectableTimeZones.Add(new TimeZoneComboBoxItemViewModel(string.Empty, true));
        _selectableTimeZones = selectableTimeZones;
    }
}
