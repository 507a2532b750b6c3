/*
 * Keeps the device wizard's list of selectable network modules, its premise counters and its
 * remote-unlock license use in step with changes to device pages, matching pages to entries by
 * page id. Add, rename and remove messages update SelectableNetworkModules, and the add path also
 * runs during page deletion to drop the deleted module's entry. Deleting a page lowers the device
 * count, refreshes the premise filter and counters, and takes the page out of AllPages. If the
 * deleted page is a network module, online device pages linked to it are unlinked and revalidated.
 * Duplicating or deleting an online page makes the code re-check remote-unlock licenses.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Devices.Manage;
using dalbeNia.wpf.IxneZo.Devices.Messages;
using dalbeNia.wpf.IxneZo.Premises;
using MaterialDesignThemes.Wpf;
using JaldaTra.Domain.Premises;
using JaldaTra.Domain.Users;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using NodaTime;
using PhoneNumbers;
using SharpVectors.Converters;
using System.Collections.Concurrent;
using System.Windows;

namespace dalbeNia.wpf.IxneZo.Devices;

public partial class ManageDevicesPageViewModel : WizardListPageBase<ManageDevicePageViewModel, DeviceInformation>, IDisposable
{

    /// <summary>
    /// Loads the selected device's full details into its page (FetchDetails), then refreshes the
    /// premise filter.
    /// </summary>
    private void OnSelectedPageChanged(object? sender, ManageDevicePageViewModel page)
    {
        FetchDetails(page);
        IsPremisesFilterEnabled = ValidateAll(false, true);
    }

    private void OnNetworkModuleUpdated(object recipient, NetworkModuleChangedMessage message)
    {
        ManageDevicePageViewModel? page = AllPages.SingleOrDefault(p => p.PageId == message.Id);

        if (page is null)
            return;

        // Single expects exactly one selectable entry with this id. An empty or null message name
        // falls back to the page title, so a name of "" shows PageTitle instead.
        SelectableNetworkModules.Single(n => n.Id == message.Id).Name = string.IsNullOrEmpty(message.Name) ? page.PageTitle : message.Name;
    }

    private void OnNetworkModuleAdded(object recipient, NetworkModuleAddedMessage message)
    {
        HandleNetworkModuleAdd(message.Id);
    }

    private void HandleOnlineModuleDuplication(Guid pageId)
    {
        // This is null when no page has the id or when the page's selected view is not an online
        // device.
        OnlinePageViewModel? page = AllPages.SingleOrDefault((p) => p.PageId == pageId)?.SelectedDevicePageViewModel as OnlinePageViewModel;

        if (page == null)
            return;

        foreach (RelayLockViewModel relayLock in page.RelayLockViewModels)
        {
            if (!relayLock.IsRemoteUnlockSelected)
                continue;

            relayLock.IsInitializing = true;
            // Each relay that already has remote unlock selected is reported to the license
            // service, and the free count is checked straight after.
            _licenseService.StartRelayHasRemoteUnlock();

            // When the free count reaches 0, this relay loses its selection and the option is
            // disabled. Relays later in the loop then go through the same check.
            if (_licenseService.GetNumberOfFreeAvailableUnlockLicenses() == 0)
            {
                relayLock.IsRemoteUnlockSelected = false;
                relayLock.IsRemoteUnlockOptionEnabled = false;
            }

            relayLock.IsInitializing = false;
        }
    }

    private void HandleNetworkModuleAdd(Guid pageId)
    {
        ManageDevicePageViewModel? page = AllPages.SingleOrDefault(p => p.PageId == pageId);

        if (page == null)
            return;

        if (page.SelectedDevicePageViewModel!.Type != DeviceType.NetworkModule)
            return;

        // This keeps at most one selectable entry per page id, so a repeated add message changes
        // nothing.
        if (SelectableNetworkModules.Any(n => n.Id == pageId))
            return;

        this.SelectableNetworkModules.Add(new NetworkModuleSelectionViewModel(pageId, page.PageTitle, true));
    }

    private void OnNetworkModuleRemoved(object recipient, NetworkModuleRemovedMessage message)
    {
        var networkModule = SelectableNetworkModules.SingleOrDefault(m => m.Id == message.Value);

        if (networkModule is null)
            return;

        SelectableNetworkModules.Remove(networkModule);
    }

    private int GetDeviceCountForPremise(Guid premiseId)
    {
        // Pages without a premise never count towards a premise.
        return AllPages.Count(p => p.SelectedDevicePageViewModel.SelectedPremise?.Id == premiseId);
    }


    private void OnPageDeleted(object? sender, ManageDevicePageViewModel manageDevicePageViewModel)
    {
        Guid deletedPageId = manageDevicePageViewModel.PageId;

        // The count and counters are updated before the page is looked up, so they change even
        // when the page is no longer in AllPages.
        DeviceCount--;
        IsPremisesFilterEnabled = ValidateAll(false, true);
        UpdatePremiseCounters();

        ManageDevicePageViewModel? page = AllPages.Find(p => p.PageId == deletedPageId);
        if (page is null)
            return;

        AllPages.Remove(page);

        // A null sender skips both the network-module cleanup and the license update below.
        if (page.SelectedDevicePageViewModel!.Type == DeviceType.NetworkModule && sender != null)
        {
            OnNetworkModuleRemoved(sender, new NetworkModuleRemovedMessage(deletedPageId));

            IEnumerable<ManageDevicePageViewModel> onlineDevices = GetOnlineDevicePageViewModels()
                .Where(page => (page.SelectedDevicePageViewModel as OnlinePageViewModel)?.LinkedNetworkModule?.Id == deletedPageId);

            foreach (var onlineDevice in onlineDevices)
            {
                OnlinePageViewModel onlineDevicePage = (OnlinePageViewModel)onlineDevice.SelectedDevicePageViewModel;
                onlineDevicePage.LinkedNetworkModule = null;
                // Once the link is cleared, the page is revalidated and its status refreshed so it
                // no longer points at the removed module.
                onlineDevicePage.ValidateAll(false, true);
                onlineDevice.UpdatePageStatus();
            }
        }

        OnlinePageViewModel? onlinePageViewModel = page.SelectedDevicePageViewModel as OnlinePageViewModel;

        if (onlinePageViewModel == null || sender == null)
            return;

        // For example, a deleted online page with two remote-unlock relays passes 2 to the license
        // service.
        int relayLocksWithRemoteUnlock = onlinePageViewModel.RelayLockViewModels.Count(relayLock => relayLock.IsRemoteUnlockSelected);
        _licenseService.SetAmountOfReservedUnlockLicenses(relayLocksWithRemoteUnlock);
    }
}
