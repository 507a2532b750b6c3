/*
 * Runs a two-step wizard route: a devices page that edits added, deleted and changed devices, then
 * a summary page with an information banner. Each time the devices page becomes current, the route
 * hooks its state-changed event and initializes it. Route parameters come from the page's entity
 * lists, either directly or through fields filled by CacheData. A messenger registration lets the
 * devices page ask the route to go back, and Dispose removes it.
 */
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.Common;
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Devices.Messages;
using MaterialDesignThemes.Wpf;
using JaldaTra.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.Devices;

public record ManageDevicesParameters(
    IReadOnlyList<DeviceInformation> DevicesToAdd,
    IReadOnlyList<DeviceInformation> DevicesToDelete,
    IReadOnlyList<DeviceInformation> DevicesToUpdate);

public class ManageDevicesRoute : IxneZoRouteViewModelBase<CylinderLockSync, ManageDevicesRouteParameters>
{
    private readonly IViewModelLocator _viewModelLocator;
    private readonly IMessenger _messenger;
    /// <summary>
    /// Copied by CacheData and returned by GetCachedParameters.
    /// </summary>
    private IReadOnlyList<DeviceInformation> _updatedDevices;
    private IReadOnlyList<DeviceInformation> _addedDevices;
    private IReadOnlyList<DeviceInformation> _deletedDevices;

    public ManageDevicesRoute(
        IValueFactory routeWorkLocator,
        IViewModelLocator viewModelLocator,
        IMessenger messenger,
        ISnackbarMessageQueue snackbarMessageQueue,
        IDispatcherHelper dispatcherHelper,
        ILocalizationService localizationService) : base(routeWorkLocator, messenger, snackbarMessageQueue, dispatcherHelper, localizationService)
    {
        _viewModelLocator = viewModelLocator;
        _messenger = messenger;
        // The devices page asks to leave for the start of the wizard (its GoBack command).
        _messenger.Register<GoBackToWizardMessage>(this, (_, message) => message.Reply(GoBackToWizard()));
    }

    /// <summary>
    /// Goes back from the first page, which leaves the route for the start of the wizard once the
    /// user confirms; true when it left.
    /// </summary>
    private async Task<bool> GoBackToWizard()
    {
        await GoToPreviousPage();
        // This flag, read after the awaited navigation, is the reply sent back through
        // GoBackToWizardMessage.
        return IsWizardCancelInProgress;
    }

    /// <summary>
    /// Copies the page's InitialEntities, AddedEntities and DeletedEntities into new lists, so
    /// later changes to the page's collections do not alter the cached ones.
    /// </summary>
    public override void CacheData()
    {
        ManageDevicesPageViewModel scheduleDaysPage = GetPage<ManageDevicesPageViewModel>();
        _updatedDevices = scheduleDaysPage.InitialEntities.ToList();
        _addedDevices = scheduleDaysPage.AddedEntities.ToList();
        _deletedDevices = scheduleDaysPage.DeletedEntities.ToList();
    }

    public override void Dispose()
    {
        GetPage<ManageDevicesPageViewModel>().Dispose();
        // After unregistering, the route no longer answers GoBackToWizardMessage.
        _messenger.Unregister<GoBackToWizardMessage>(this);
    }

    protected override async Task OnNavigatedToSummaryPage()
    {
        InformationBannerSummaryPageViewModel photoCellSummaryPage = GetPage<InformationBannerSummaryPageViewModel>();
        photoCellSummaryPage.SummaryContent = await GetSummaryContent();
        photoCellSummaryPage.IsInformationBannerVisible = true;
        // Banner text is a plain note, then the devices label in bold with a space on each side,
        // then the closing note.
        photoCellSummaryPage.InformationBannerStyledContent = StyledTextBuilder.Create()
            .Append(DevicesStrings.ProgramAccessPointsNoteWillNotBe)
            .AppendBold($" {DevicesStrings.ProgramDevices} ")
            .Append(DevicesStrings.ProgramAccessPointsNoteEnd)
            .BuildStyledText();
    }

    /// <summary>
    /// Next is always allowed at route level; the devices page's Next button is gated through its
    /// PageSettings instead.
    /// </summary>
    protected override bool CanGoToNextPage()
    {
        return true;
    }

    protected override ManageDevicesRouteParameters GetParameters()
    {
        ManageDevicesPageViewModel devicesPage = GetPage<ManageDevicesPageViewModel>();

        var devicesToAdd = devicesPage.AddedEntities.ToList();
        var devicesToDelete = devicesPage.DeletedEntities.ToList();
        var devicesToUpdate = devicesPage.UpdatedEntities.ToList();

        return new ManageDevicesRouteParameters(devicesToAdd, devicesToDelete, devicesToUpdate);
    }

    /// <summary>
    /// CacheData runs first, so the cached lists reflect the page at the moment of this call.
    /// </summary>
    protected override ManageDevicesRouteParameters GetCachedParameters()
    {
        CacheData();
        return new ManageDevicesRouteParameters(_addedDevices, _deletedDevices, _updatedDevices);
    }

    protected override List<IxneZoWizardPageBase> GetWizardSteps()
    {
        var devicesPage = _viewModelLocator.Resolve<ManageDevicesPageViewModel>();
        // Navigation buttons start visible only when the page is in PremiseSelection;
        // OnManageDevicesPageStateChanged updates them later.
        devicesPage.PageSettings = new IxneZoPageSettings
        {
            IsNextButtonVisible = devicesPage.State == ManageDevicesPageState.PremiseSelection,
            IsCancelButtonVisible = devicesPage.State == ManageDevicesPageState.PremiseSelection,
            IsPreviousButtonVisible = devicesPage.State == ManageDevicesPageState.PremiseSelection
        };

        // The order sets the steps: devices page first, then summary page. The summary page
        // derives from InformationBannerSummaryPageViewModel, which OnNavigatedToSummaryPage
        // fills.
        return
        [
            devicesPage,
            _viewModelLocator.Resolve<ManageDevicesSummaryPageViewModel>()
        ];
    }

    protected override Task OnNavigatedToDonePage()
    {
        GetPage<IxneZoDonePageViewModel>().UserGuide = UserInterfaceConstants.DevicesWizardUserGuide;
        return base.OnNavigatedToDonePage();
    }

    protected override async Task OnPageChanged(IxneZoWizardPageBase? previousPage = null)
    {
        if (CurrentPage is ManageDevicesPageViewModel)
        {
            ManageDevicesPageViewModel schedulesPage = GetPage<ManageDevicesPageViewModel>();
            // Removing before adding keeps one subscription, even when the page is entered several
            // times.
            schedulesPage.ManageDevicesStateChanged -= OnManageDevicesPageStateChanged;
            schedulesPage.ManageDevicesStateChanged += OnManageDevicesPageStateChanged;

            await InitializePage<ManageDevicesPageViewModel>();
        }
    }

    private void OnManageDevicesPageStateChanged(object? sender, EventArgs e)
    {
        // Single throws if Pages holds no devices page or more than one.
        IxneZoPageSettings settings = Pages.OfType<ManageDevicesPageViewModel>().Single().PageSettings;
        ManageDevicesPageViewModel schedulesPage = Pages.OfType<ManageDevicesPageViewModel>().Single();
        // Next is enabled only while the page has no errors; this runs even when the sender is not
        // the devices page.
        settings.ToggleNextButtonState(!schedulesPage.HasErrors);

        if (sender is not ManageDevicesPageViewModel schedulesPageViewModel)
            return;

        // The buttons are shown only in PremiseSelection and hidden in every other state.
        settings.IsNextButtonVisible = schedulesPageViewModel.State == ManageDevicesPageState.PremiseSelection;
        settings.IsCancelButtonVisible = schedulesPageViewModel.State == ManageDevicesPageState.PremiseSelection;
        settings.IsPreviousButtonVisible = schedulesPageViewModel.State == ManageDevicesPageState.PremiseSelection;
    }
}
