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
using TimeZoneModel = JaldaTra.Presentation.TimeZoneModel;
using UserModel = JaldaTra.Shared.Locks.UserModel;

namespace dalbeNia.wpf.IxneZo.Devices;

public partial class ManageDevicesPageViewModel : WizardListPageBase<ManageDevicePageViewModel, DeviceInformation>, IDisposable
{
    private async Task FetchFullDetails(Guid deviceHeaderId)
    {
        var fullDetailsResults = await lockManager.V2().GetFullDetails(deviceHeaderId); // Full Header Details

        if (!fullDetailsResults.IsSuccess)
        {
            SetFeedback(FeedbackType.Error, $"Could not load full device details.");
            return;
        }

        // Fallback for legacy premises that did not store a TimeZone in the database.
        Premise? premise = PremiseHeaders.FirstOrDefault(p => p.PremiseId == fullDetailsResults.Value.PremiseId);
        // Only a found premise without a time zone gets the fallback; an unknown premise id is
        // left alone.
        if (premise is { TimeZone: null })
        {
            premise.TimeZone = GetTimeZoneFromPremises();
        }

        await InitializePremiseViewer();
        IsPremisesFilterEnabled = ValidateAll(false, true);

        // Falls back to the selected page when no page has this header id; every page is assumed
        // to carry a DeviceHeader.
        ManageDevicePageViewModel? page = AllPages.FirstOrDefault(p => p.DeviceHeader!.Id == deviceHeaderId) ?? SelectedPage!;
        page.SelectCommand.Execute(fullDetailsResults.Value);
        WizardNavigationBarViewModel.CurrentPage = page;
    }

    /// <summary>
    /// As an event handler this is async void, so nothing awaits it and its exceptions do not reach
    /// the raiser.
    /// </summary>
    private async void OnSelectedPageChanged(object? sender, ManageDevicePageViewModel page)
    {
        this.SetFeedback(FeedbackType.None);

        if (page.DeviceHeader!.IsOnline)
        {
            // Wait for the response
            NetworkModuleDeviceSettingsModels? networkModuleDeviceSettingsModels = await lockManager.V2().GetNetworkModuleDeviceSettings(page.DeviceHeader!.Id);

            if (networkModuleDeviceSettingsModels is not null && networkModuleDeviceSettingsModels.ModuleName is not null)
                page.LinkedNetworkmodule = networkModuleDeviceSettingsModels.ModuleName;

            // Assigned even when null, which clears any earlier hardware info; the module name is
            // kept when none comes back.
            page.HardwareInfo = networkModuleDeviceSettingsModels;
        }

        var fullDetailsResults = await lockManager.V2().GetFullDetails(page.DeviceHeader!.Id);

        if (fullDetailsResults.IsSuccess)
        {
            page.SelectCommand.Execute(fullDetailsResults.Value);
        }
        else
            SetFeedback(FeedbackType.Error, $"Could not load full device details.");

        IsPremisesFilterEnabled = ValidateAll(false, true);
    }

    private void OnNetworkModuleUpdated(object recipient, NetworkModuleChangedMessage message)
    {
        // SingleOrDefault throws if two pages share a header id.
        ManageDevicePageViewModel? page = AllPages.SingleOrDefault(p => p.DeviceHeader!.Id == message.Id);

        if (page is null)
            return;

        // Single throws if no entry exists for the id; an empty or null name falls back to the
        // page title.
        SelectableNetworkModules.Single(n => n.PageId == message.Id).Name = string.IsNullOrEmpty(message.Name) ? page.PageTitle : message.Name;
    }

    private void OnNetworkModuleAdded(object recipient, NetworkModuleAddedMessage message)
    {
        HandleNetworkModuleAdd(message.Id);
    }

    private void HandleOnlineModuleDuplication(Guid pageId)
    {
        OnlinePageViewModel? page = AllPages.SingleOrDefault((p) => p.PageId == pageId)?.SelectedDevicePageViewModel as OnlinePageViewModel;

        if (page == null)
            return;

        foreach (RelayLockViewModel relayLock in page.RelayLockViewModels)
        {
            if (!relayLock.IsRemoteUnlockSelected)
                continue;

            // The flag is raised only around this relay's changes and always cleared before the
            // next relay.
            relayLock.IsInitializing = true;
            _licenseService.StartRelayHasRemoteUnlock();

            // Free licences are read after the start call for each selected relay; once none
            // remain, the relay loses both the selection and the option.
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

        // Repeated add notices for the same page leave a single entry.
        if (SelectableNetworkModules.Any(n => n.PageId == pageId))
            return;

        this.SelectableNetworkModules.Add(new NetworkModuleSelectionViewModel(pageId, page.PageTitle, true));
    }

    private void OnNetworkModuleRemoved(object recipient, NetworkModuleRemovedMessage message)
    {
        var networkModule = SelectableNetworkModules.SingleOrDefault(m => m.PageId == message.PageId);

        if (networkModule is null)
            return;

        SelectableNetworkModules.Remove(networkModule);
    }

    private async Task InitializeTimeZoneSelections()
    {
        TimeZoneModel defaultTimeZone = GetTimeZoneFromPremises();
        await TimeZone.InitializeAsync(defaultTimeZone);
    }

    private int GetDeviceCountForPremise(Guid premiseId)
    {
        // Pages without a header never count towards a premise.
        return AllPages.Count(p => p.DeviceHeader?.PremiseId == premiseId);
    }

    private async Task InitializePremiseFilter()
    {
        // With no premises the filter is disabled and the existing lists are not cleared.
        if (!PremiseHeaders.Any())
        {
            IsPremisesFilterEnabled = false;
            return;
        }

        Premises.Clear();
        PremiseCount = 0;

        DeviceCount = AllPages.Count;
        IsPremisesFilterEnabled = ValidateAll(false, true);

        await InitializeTimeZoneSelections();
        await InitializePremiseViewer();
    }

    private async Task InitializePremiseViewer()
    {
        // Uses the default theme when the running application is not App.
        ThemeType activeTheme = Application.Current is App app ? app.GetActiveThemeType() : ThemeType.Default;
        bool useNewSvgComponent = this.NodeEditorMode == NodeEditorMode.Svg;

        Premise? premiseViewerData = GetPremiseViewerData(activeTheme);

        // With ConfigureAwait(false) the code after these awaits may run off the UI thread.
        await this.BuildPremiseViewer[useNewSvgComponent ? NodeEditorMode.Svg : NodeEditorMode.Wpf](premiseViewerData).ConfigureAwait(false);
        await this.ArrangeDeviceHeaders().ConfigureAwait(false);
    }

    private void OnPageDeleted(object? sender, ManageDevicePageViewModel manageDevicePageViewModel)
    {
        Guid deletedPageId = manageDevicePageViewModel.PageId;

        // The count drops even when no page with this id is found below.
        DeviceCount--;
        IsPremisesFilterEnabled = ValidateAll(false, true);
        UpdatePremiseCounters();

        ManageDevicePageViewModel? page = AllPages.Find(p => p.PageId == deletedPageId);
        if (page is null)
            return;

        AllPages.Remove(page);

        // A null sender skips unlinking and the licence recount.
        if (page.SelectedDevicePageViewModel!.Type == DeviceType.NetworkModule && sender != null)
        {
            OnNetworkModuleRemoved(sender, new NetworkModuleRemovedMessage(deletedPageId));

            // Evaluated lazily inside the loop, after the deleted page has left AllPages.
            IEnumerable<ManageDevicePageViewModel> onlineDevices = GetOnlineDevicePageViewModels()
                .Where(page => page.OnlinePageLinkedModuleDeviceHeaderId == deletedPageId);

            foreach (var onlineDevice in onlineDevices)
            {
                // Online device pages are assumed to hold an OnlinePageViewModel; any other type
                // throws here.
                OnlinePageViewModel onlineDevicePage = (OnlinePageViewModel)onlineDevice.SelectedDevicePageViewModel;
                onlineDevicePage.LinkedNetworkModule = null;
                onlineDevicePage.ValidateAll(false, true);
                onlineDevice.UpdatePageStatus();
            }
        }

        OnlinePageViewModel? onlinePageViewModel = page.SelectedDevicePageViewModel as OnlinePageViewModel;

        if (onlinePageViewModel == null || sender == null)
            return;

        // The reserved amount comes from the deleted device's relays alone, e.g. four relays with
        // two selected gives 2.
        int relayLocksWithRemoteUnlock = onlinePageViewModel.RelayLockViewModels.Count(relayLock => relayLock.IsRemoteUnlockSelected);
        _licenseService.SetAmountOfReservedUnlockLicenses(relayLocksWithRemoteUnlock);
    }
}
