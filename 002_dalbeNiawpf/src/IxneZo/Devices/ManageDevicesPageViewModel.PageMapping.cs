/*
 * Translates between device records and the per-device editor view models of a wizard list page,
 * and keeps the page's subtitle and warning text in step with its pages. DataToView builds an
 * editor from a record, selects the sub-page matching the device type and resets state for new
 * devices. ViewToData reads the selected sub-page back into a fresh record, and EmptySeedData
 * supplies the record for a newly added device. OnListInitialized sets the initialized flag and
 * refreshes the subtitle once the list is ready.
 */
using dalbeNia.wpf.IxneZo.Keys.BlocklistGroups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Devices.Manage;
using dalbeNia.wpf.IxneZo.Devices.Mappers;
using JaldaTra.Application.Licenses;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;

namespace dalbeNia.wpf.IxneZo.Devices;

public partial class ManageDevicesPageViewModel : WizardListPageBase<ManageDevicePageViewModel, DeviceInformation>, IDisposable
{
    /// <summary>
    /// Runs when the page collection changes and the description of the page should be updated with the amount of pages.
    /// </summary>
    protected virtual void OnPagesDescriptionChanged()
    {
        // Collects the pages flagged for attention; only their count is used below.
        var warningCount = Pages.Where(x => x.ShowWarningDescription).ToList();
        // Both texts are cleared first so that exactly one of warning or subtitle ends up set, or
        // neither when there are no pages.
        PageSubTitle = string.Empty;
        PageWarning = string.Empty;
        // The plural format gets the flagged count and the total, e.g. 3 flagged out of 10 pages.
        if (warningCount.Count > 1)
        {
            PageWarning = string.Format(WizardCommonStrings.WizardRouteRequireAttention ?? string.Empty, warningCount.Count, Pages.Count);
            return;
        }

        // A single flagged page uses the singular wording but the same two arguments.
        if (warningCount.Count == 1)
        {
            PageWarning = string.Format(WizardCommonStrings.WizardRouteRequiresAttention ?? string.Empty, warningCount.Count, Pages.Count);
            return;
        }

        // With no warnings, 4 pages gives "4 devices" with the shared word lowercased; zero pages
        // gives an empty subtitle.
        PageSubTitle = Pages.Count == 0
            ? string.Empty
            : $"{Pages.Count} {SharedStrings.Devices.ToLower()}";
    }

    /// <inheritdoc />
    protected override string GetNewPageTitle(ManageDevicePageViewModel page)
    {
        // Unnamed pages, typically new ones, fall back to the generic new-device title.
        return string.IsNullOrEmpty(page.PageTitle)
            ? (DevicesStrings.NewDevice ?? string.Empty)
            : page.PageTitle;
    }

    /// <inheritdoc />
    protected override ManageDevicePageViewModel DataToView(DeviceInformation source, bool isNew)
    {
        // The select-all filter entry is excluded so it cannot become a device's premise.
        var info = new ManageDevicePageViewModel(source.Id, source.Name, source.PremiseId, _cylinders, 
            AllPremisesInFilterList.Where(x => x.Id != SelectAllId).ToList(),
            _blocklists.Select(x => new BlocklistGroupSelectionViewModel(x.Id, x.Name)).ToList(),
            _selectableTimeZones,
            SelectableNetworkModules,
            _timeZoneCache,
            _messenger,
            _licenseService,
            _debouncerFactory);

        // The device opens the page matching its type. First throws if no page matches.
        var selectedPageViewModel = info.AvailableDevicePages.First(devicePage => devicePage.Type == source.DeviceType);

        // Assigns the matched sub-page through its concrete type; any other sub-page type throws
        // NotImplementedException.
        switch (selectedPageViewModel)
        {
            case S50PageViewModel s50PageViewModel:
                info.SelectedDevicePageViewModel = s50PageViewModel;
                break;
            case OnlinePageViewModel onlinePageViewModel:
                info.SelectedDevicePageViewModel = onlinePageViewModel;
                break;
            case NetworkPageViewModel networkPageViewModel:
                info.SelectedDevicePageViewModel = networkPageViewModel;
                break;
            default:
                throw new NotImplementedException(info.SelectedDevicePageViewModel.GetType().Name);
        }

        // The with expression creates a copy, so the source record is untouched; a new device
        // starts with the default display state and InUse false, while an existing one keeps its
        // values.
        var entity = source with
        {
            DisplayDeviceState = isNew ? default : source.DisplayDeviceState,
            InUse = !isNew && source.InUse
        };
        // The page description is refreshed after Initialize, once the entity's values are loaded.
        info.Initialize(entity, isNew);
        info.UpdatePageDescription();

        return info;
    }

    /// <inheritdoc />
    protected override DeviceInformation ViewToData(ManageDevicePageViewModel view)
    {
        var selectedDevicePageViewModel = view.SelectedDevicePageViewModel;

        // Only the field for the selected sub-page's type is filled; the other two stay null in
        // the record.
        ValuePair? s50CylinderInformation = null;
        NetworkModuleDescriptor? networkModuleInformation = null;
        ModuleSegment? onlineModuleInformation = null;

        switch (selectedDevicePageViewModel)
        {
            case S50PageViewModel s50PageViewModel:
                s50CylinderInformation = new ValuePair(s50PageViewModel.PlacementCode,
                    s50PageViewModel.CylinderExtension);
                break;
            case NetworkPageViewModel networkPageViewModel:
                // Resolves each attached id to its record, keeps those with online-module data,
                // and keeps only modules whose owner is this page, so modules belonging to other
                // devices are dropped.
                var pageAsModules = networkPageViewModel.AttachedOnlineModuleIds
                    .Select(GetEntity)
                    .Where(x => x.OnlineModuleInformation != null)
                    .Select(x => x.OnlineModuleInformation!)
                    .Where(x => x.GetOwner().Id == view.PageId)
                    .ToList();
                networkModuleInformation = networkPageViewModel.ToNetworkModuleInformation(pageAsModules);
                break;
            case OnlinePageViewModel onlinePageViewModel:
                onlineModuleInformation = onlinePageViewModel.ToOnlineModuleInformation(view.PageId);
                break;
            // A missing selection throws; an unmatched non-null type falls through with all three
            // fields null.
            case null:
                throw new ArgumentNullException(nameof(selectedDevicePageViewModel));
        }

        // The product code name becomes empty when none is selected, and the primary cylinder
        // value is set only for S50 devices.
        return new DeviceInformation(view.PageId, S50DeviceInformation: s50CylinderInformation, NetworkModuleInformation: networkModuleInformation, OnlineModuleInformation: onlineModuleInformation,
            view.InUse,
            view.DisplayDeviceState,
            view.SelectedProductCode != null ? view.SelectedProductCode.Name : string.Empty,
            s50CylinderInformation?.Primary,
            selectedDevicePageViewModel.Type, selectedDevicePageViewModel.Name ?? string.Empty,
            selectedDevicePageViewModel.SelectedBlocklistGroup?.Id, selectedDevicePageViewModel.SelectedBlocklistGroup?.Name,
            selectedDevicePageViewModel.SelectedPremise?.Name, selectedDevicePageViewModel.SelectedPremise?.Id,
            selectedDevicePageViewModel.SelectedPremise?.Icon,
            selectedDevicePageViewModel.CollectsAuditTrails,
            selectedDevicePageViewModel.RemoteOpenable,
            selectedDevicePageViewModel.SelectedTimeZoneComboBoxItem?.TimeZoneId ?? string.Empty,
            selectedDevicePageViewModel.DeviceStatusText ?? string.Empty);
    }

    /// <inheritdoc />
    protected override DeviceInformation EmptySeedData()
    {
        // Under the select-all filter the new device gets no premise, so premise fields are null
        // and the time zone is empty.
        var selectAll = CurrentPremise?.Id == SelectAllId ? null : CurrentPremise;
        // A new device gets a fresh id, S50 type with an empty placement pair, audit-trail
        // collection on and remote opening off.
        return new DeviceInformation(Guid.NewGuid(), new ValuePair(string.Empty, string.Empty), null, null,
            false,
            default,
            string.Empty,
            null,
            DeviceType.S50, string.Empty,
            null, null,
            selectAll?.Name, selectAll?.Id,
            selectAll?.Icon,
            true,
            false,
            selectAll?.TimeZoneId ?? string.Empty,
            string.Empty);
    }

    /// <summary>
    /// The flag is set before the subtitle is computed.
    /// </summary>
    private void OnListInitialized(object sender, EventArgs e)
    {
        _isInitialized = true;
        PageSubTitle = GetPageSubtitle();
    }
}
