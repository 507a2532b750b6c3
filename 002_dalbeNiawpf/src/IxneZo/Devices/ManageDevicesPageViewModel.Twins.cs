using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Devices.Manage;
using dalbeNia.wpf.IxneZo.Devices.Mappers;
using dalbeNia.wpf.IxneZo.Premises;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using PhoneNumbers;
using System.Windows;
using JaldaTra.Shared.OnlineDevices;
using static dalbeNia.wpf.ApplicationStrings;
using TimeZoneModel = JaldaTra.Presentation.TimeZoneModel;

namespace dalbeNia.wpf.IxneZo.Devices;

// Members of ManageDevicesPageViewModel from the other form of the page (ListWizardInformation
// headers, lockManager.V2(), PremiseHeaders, a fluent ContextMenu), moved here from .PageMapping, .NetworkModuleMessages, and
// the twins of fields in .cs and .ChangeHandlers; left out of the build (see the csproj).
public partial class ManageDevicesPageViewModel
{
    // ---- from ManageDevicesPageViewModel.PageMapping.cs
    /// <inheritdoc />
    protected override async Task<IList<ListWizardInformation>> InitializeListWizard()
    {
        // These lists are loaded before the headers because DataToView hands them to every page it
        // builds.
        _blocklists = await _lockQueries.GetBlocklistGroups("");
        _selectableTimeZones = GetTimeZoneComboBoxItems().ToList();
        _cylinders = await _lockQueries.GetLockSummaries();

        return _lockQueries
            .GetDeviceHeaders()
            .Select(x => x.ToListWizardInformation())
            .ToList();
    }

    /// <summary>
    /// Opens a right-click context menu on the device list.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="deviceHeaderId">Device id</param> 
    private async void OnContextMenuOpened(object sender, Guid deviceHeaderId)
    {
        // Single throws if the id is missing from Pages or appears more than once.
        var deviceHeader = Pages.Single(x => x.PageId == deviceHeaderId);
        var phoneNumbers = await _licenseService.GetPhoneNumbers();
        var numberPlan = PhoneNumberUtil.GetInstance();
        var options = phoneNumbers.Select(x =>
        {
            // With no default region, the parser only accepts numbers in international form with a
            // leading plus; any other value throws NumberParseException out of this handler.
            var parsedPhoneNumber = numberPlan.Parse(x.Value, null);
            // The E.164 form is the one sent with the SMS message; the national form is only the
            // menu label.
            var formattedPhoneNumberE164 = numberPlan.Format(parsedPhoneNumber, PhoneNumberFormat.E164);
            var formattedPhoneNumber = numberPlan.Format(parsedPhoneNumber, PhoneNumberFormat.NATIONAL);
            // A number whose Sms flag is null is treated like one without SMS and gets the
            // regular-text icon.
            return new ContextMenuOption(formattedPhoneNumber, async () =>
            {
                var sendSms = new SendSmsToDeviceMessage((deviceHeaderId, formattedPhoneNumberE164));
                _messenger.Send(sendSms);
            }, x.Sms ?? false, false, SvgPath: !(x.Sms ?? false) ? InstallRegularText_Icon : SendSms_Icon);
        }).ToList();

        var contextMenu = new ContextMenu()
            .WithSetModifyDeviceOption(deviceHeader, async void () =>
            {
                var onlineDevice = await _lockQueries.GetOnlineDevice(deviceHeaderId);
                _messenger.Send(new ShowManageOnlineDeviceMessage(onlineDevice!));
            })
            .WithSubContextMenu(options);

        // Key update options are only offered for devices without panels.
        if (!_lockQueries.HasPanels(deviceHeaderId))
        {
            contextMenu = contextMenu
                .WithInitiateKeyUpdateOption(deviceHeader, async () =>
                {
                    await _lockQueries.GetOnlineDevice(deviceHeaderId);
                })
                .WithUpdatePartialKeyOption(x => _messenger.Send(new ShowInitiateKeyUpdateMessage(Pages.Single(x => x.PageId == deviceHeaderId))));
        }

        // Remote control is limited to cylinders and to lock devices that are online modules.
        if (deviceHeader.Type == DeviceType.Cylinder || 
                (deviceHeader.Type == DeviceType.LockDevice && deviceHeader.IsOnlineModule))
        {
            contextMenu = contextMenu.WithRemoteControlOption(deviceHeader.Type, deviceHeader.IsOnlineModule, deviceHeaderId, 
                _messenger.Send);
        }
        
        _messenger.Send(new ShowContextMenuMessage(contextMenu));
    }

    
    /// <summary>
    /// Fills in the remaining information for a device header. 
    /// </summary>
    /// <param name="partialDeviceInformation">Device header with incomplete information.</param>
    private async Task<ListWizardInformation> FillDeviceHeader(ListWizardInformation partialDeviceInformation)
    {
        var databaseUnit = await _lockQueries.GetDevice(partialDeviceInformation.Id);

        ListWizardInformation info;

        // A header flagged as an online module must be stored as an OnlineModule, otherwise this
        // throws.
        if (partialDeviceInformation.IsOnlineModule)
        {
            info = new ListWizardInformation(partialDeviceInformation.Id,
                onlineModuleInformation: databaseUnit is JaldaTra.Domain.Objects.OnlineModule.OnlineModule dbOnlineModule ? dbOnlineModule.ToOnlineModuleInformation()
                    : throw new NotImplementedException(databaseUnit.GetType().Name),
                deviceStatus: databaseUnit.Status);
        }
        else
        {
            // Other devices are resolved by their stored type. An unrecognised type returns the
            // partial header unchanged.
            info = databaseUnit is JaldaTra.Domain.Objects.PhysicalCylinder.PhysicalCylinder lc
                ? new ListWizardInformation(partialDeviceInformation.Id, lc.ToPhysicalCylinderInformation(), deviceStatus: databaseUnit.Status)
                : databaseUnit is JaldaTra.Domain.Objects.NetworkModule.NetworkModule nm
                    ? new ListWizardInformation(partialDeviceInformation.Id, null, nm.ToNetworkModuleInformation(),
                        deviceStatus: databaseUnit.Status)
                    : databaseUnit is JaldaTra.Domain.Objects.OnlineModule.OnlineModule om
                        ? new ListWizardInformation(partialDeviceInformation.Id,
                            onlineModuleInformation: om.ToOnlineModuleInformation(), deviceStatus: databaseUnit.Status)
                        : partialDeviceInformation;
        }

        return info;
    }

    // ---- from ManageDevicesPageViewModel.NetworkModuleMessages.cs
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
    private async Task InitializeTimeZoneSelections()
    {
        TimeZoneModel defaultTimeZone = GetTimeZoneFromPremises();
        await TimeZone.InitializeAsync(defaultTimeZone);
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

    // ---- from ManageDevicesPageViewModel.ChangeHandlers.cs: a header filter over OnlineDevice (DeviceId, OnlineDeviceType, Gateway) that nothing calls
    private bool ShowableDeviceHeader(OnlineDevice x)
    {
        // Devices whose id is in _fullyLoadedDevices are never shown; with that collection empty,
        // every device passes this check.
        if (!_fullyLoadedDevices.All(guid => guid != x.DeviceId))
            return false;

        // Only network modules and gateways are shown.
        var filteredUserRoles = x.OnlineDeviceType switch
        {
            OnlineDeviceType.NetworkModule or OnlineDeviceType.Gateway => true,
            _ => false
        };

        return filteredUserRoles;
    }
    
    // ---- twins from ManageDevicesPageViewModel.ChangeHandlers.cs
    [ObservableProperty] private PremiseSelectionViewModel _currentPremise = null!;

    public static Guid SelectAllId => Guid.Empty;
    // ---- twins from ManageDevicesPageViewModel.cs
    [ObservableProperty] private int _deviceCount;
    [ObservableProperty] private ObservableCollection<NetworkModuleSelectionViewModel> _selectableNetworkModules = [];

}
