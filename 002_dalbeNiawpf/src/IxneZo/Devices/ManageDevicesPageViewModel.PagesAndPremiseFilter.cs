/*
 * Keeps the device page list, the premise filter and the node editor's premise descriptions in
 * step with each other. When a page is added, updated or duplicated, the handlers revalidate all
 * pages to decide whether the premise filter is enabled, then recount devices per premise.
 * Filtering replaces ListControl.Pages with either every page or only those whose selected premise
 * matches. The commands set State to switch between premise selection and device management.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common.Mappers;
using dalbeNia.wpf.IxneZo.Devices.Manage;
using dalbeNia.wpf.IxneZo.Devices.Messages;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using JaldaTra.Presentation.NodeEditor;
using JaldaTra.Shared.Locks;
using DeviceType = JaldaTra.Shared.Locks.DeviceType;
using JaldaTra.Application;
using JaldaTra.Application.Common;
using SharedStrings = JaldaTra.Shared.SharedStrings;

namespace dalbeNia.wpf.IxneZo.Devices;

public partial class ManageDevicesPageViewModel : WizardListPageBase<ManageDevicePageViewModel, DeviceInformation>
{
    /// <summary>
    /// ToList builds a new list, so the caller gets a snapshot of the pages whose selected device
    /// type is OnlineModule at call time.
    /// </summary>
    private List<ManageDevicePageViewModel> GetOnlineDevicePageViewModels()
    {
        return AllPages
            .Where(device => device.SelectedDevicePageViewModel.Type == DeviceType.OnlineModule)
            .ToList();
    }

    private void OnPageAdded(object sender, ManageDevicePageViewModel page)
    {
        // The count is raised before validation and recounting so both see the new page.
        DeviceCount++;
        IsPremisesFilterEnabled = ValidateAll();
        UpdatePremiseCounters();
    }

    private void OnPageUpdated(object recipient, DeviceUpdatedMessage message)
    {
        if (_isDisposed)
        {
            return;
        }

        if (!_isInitialized)
        {
            return;
        }

        // Only the currently shown pages are searched, so an update to a page hidden by the filter
        // returns here. SingleOrDefault throws if two shown pages share a PageId.
        var existingPage = ListControl.Pages.SingleOrDefault(x => x.PageId == message.PageId);
        if (existingPage is null)
        {
            return;
        }

        IsPremisesFilterEnabled = ValidateAll();

        // If premises change then premise count might change
        UpdatePremiseCounters();
        OnPagesDescriptionChanged();

        if (existingPage.SelectedDevicePageViewModel.SelectedPremise is null || CurrentPremise is null)
        {
            return;
        }

        // If page is now for another premise, the filtered list has to be refreshed
        if (CurrentPremise.Id != SelectAllId &&
            CurrentPremise.Id != existingPage.SelectedDevicePageViewModel.SelectedPremise.Id)
        {
            // The refilter is queued through Task.Run and the dispatcher rather than run inline.
            // CurrentPremise.Id is read when the lambda runs, not when it is queued.
            Task.Run(() =>
                System.Windows.Application.Current.Dispatcher.Invoke(() => FilterBySelectedPremise(CurrentPremise.Id)));
        }
    }

    private void UpdatePremiseCounters()
    {
        if (_isDisposed)
        {
            return;
        }

        if (!_isInitialized)
        {
            return;
        }

        // The select-all entry is skipped here; it gets the total after the loop.
        foreach (var premise in AllPremisesInFilterList
                     .Where(x => x.Id != SelectAllId))
        {
            var deviceCount = GetDeviceCountForPremise(premise.Id);

            // Show premise count in node editor device description.
            var premiseNodeViewModel =
                NodeViewerViewModel.Nodes.SingleOrDefault(node =>
                    (node.Id == premise.Id));
            if (premiseNodeViewModel is not null)
            {
                // For example, a premise with 3 devices gets the description "3 " followed by
                // SharedStrings.Devices.
                premiseNodeViewModel.Description = $"{deviceCount} {SharedStrings.Devices}";
            }

            premise.DeviceCount = deviceCount;
        }

        var allPremisesItem = AllPremisesInFilterList.SingleOrDefault(x => x.Id == SelectAllId);
        if (allPremisesItem is not null)
        {
            // Update premises count
            allPremisesItem.DeviceCount = EntityCount;
        }
    }

    /// <summary>
    /// Navigates to previous page.
    /// </summary>
    [RelayCommand]
    private void GoBack()
    {
        IsPremisesFilterEnabled = ValidateAll(true, false);

        // When validation passes, going back stays on this page and returns to premise selection
        // instead of leaving it.
        if (IsPremisesFilterEnabled)
        {
            State = ManageDevicesPageState.PremiseSelection;
            return;
        }

        // message needs to be sent on UI thread
        Task.Run(() =>
            System.Windows.Application.Current.Dispatcher.Invoke(async () => await _messenger.Send(new GoBackToWizardMessage())));
    }

    private void OnPageDuplicated(object sender, ManageDevicePageViewModel manageDevicePageViewModel)
    {
        var page = manageDevicePageViewModel;

        IsPremisesFilterEnabled = ValidateAll();

        // If premises change then premise count might change
        UpdatePremiseCounters();
        HandleNetworkModuleAdd(page.PageId);
        HandleOnlineModuleDuplication(page.PageId);
    }

    /// <summary>
    ///  Filters devices to show only devices for seleted premises.
    /// </summary>
    /// <param name="eventArgs">The selection changed event arguments.</param>
    [RelayCommand]
    private void PremiseFiltered(SelectionChangedEventArgs eventArgs)
    {
        var added = eventArgs.AddedItems;

        Guid? premiseId;
        // Only the first added item is used, and an empty selection leaves both State and the list
        // unchanged.
        switch (added.Count)
        {
            case 0:
                return;
            default:
                {
                    if (added[0] is not IDataEntity premise)
                    {
                        // A non-entity item still switches State below, but a null id makes
                        // FilterBySelectedPremise leave the list as it is.
                        premiseId = null;
                        break;
                    }

                    premiseId = premise.Id;
                    break;
                }
        }

        var currentPremise = premiseId;
        State = ManageDevicesPageState.DeviceManagement;
        FilterBySelectedPremise(currentPremise);
    }

    private void FilterBySelectedPremise(Guid? premiseId)
    {
        bool allSelected;

        // A null id leaves the current list untouched, and SelectAllId shows every page.
        switch (premiseId)
        {
            case null:
                return;
            case var id when id == SelectAllId:
                allSelected = true;
                break;
            default:
                allSelected = false;
                break;
        }

        if (allSelected)
        {
            ListControl.Pages = AllPages.ToObservableCollection();
        }
        else
        {
            // Pages without a selected premise compare null against the id, so they are excluded
            // from any single-premise view.
            ListControl.Pages = AllPages
                .Where(x => x.SelectedDevicePageViewModel.SelectedPremise?.Id == premiseId)
                .ToObservableCollection();
        }
    }

    /// <summary>
    /// Shows all devices.
    /// </summary>
    [RelayCommand]
    private void ShowAllDevices()
    {
        State = ManageDevicesPageState.DeviceManagement;
        // CurrentPremise becomes null if the select-all entry is missing, but filtering still uses
        // SelectAllId directly.
        CurrentPremise =
            AllPremisesInFilterList.FirstOrDefault(x => x.Id == SelectAllId);

        FilterBySelectedPremise(SelectAllId);
    }

    /// <summary>
    /// Shows all devices for selected premise.
    /// </summary>
    /// <param name="premise">The premise.</param>
    [RelayCommand]
    private void PremiseSelected(NodeViewModel premise)
    {
        // Only State and CurrentPremise change here, and ListControl.Pages is not refiltered in
        // this method.
        State = ManageDevicesPageState.DeviceManagement;
        // If no premise's Id matches the node Id, CurrentPremise becomes null.
        CurrentPremise = AllPremisesInFilterList.FirstOrDefault(x => x.Id == premise.Id);
    }
}
