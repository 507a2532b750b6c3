/*
 * Runs the devices page: loading premises and filters, rebuilding the online-device and lock
 * grids, searching, and sending signal and firmware or birth-certificate commands to devices and
 * locks. Refresh drives the grids: it fetches the current page of devices, filters locks and block
 * lists, loads device details, and then maps them into grid items that read the block-list and
 * detail fields those steps fill. The signal and job handlers ask the user through dialogs, send
 * commands through _onlineDeviceCommands, and show an error dialog on failure. The firmware and
 * birth-certificate handlers all pass their dialog texts and callbacks to ScheduleJobsHandler.
 */
using CommunityToolkit.Mvvm.Messaging;
using dalbeNia.wpf.IxneZo.Common;
using dalbeNia.wpf.IxneZo.Common.Dialogs;
using dalbeNia.wpf.IxneZo.Devices.Mappers;
using JaldaTra.Application.Locks;
using JaldaTra.Application.Locks.Mappers;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.OnlineDevices;
using System.Collections.Concurrent;
using System.Windows;

namespace dalbeNia.wpf.IxneZo.Devices;

public partial class DevicesPageViewModel : PremisesFilterPage
{
    public async Task InitializeAsync()
    {
        // These subscriptions are added on every call, so calling this twice makes each
        // CommandsUpdated event start two refreshes.
        PagesStateHandler.IsBusyChanged += OnIsBusyChanged;

        Premises = await _premisesProvider.GetPremises();
        // Locks is reset to an empty collection before filter options are built, so the grid is
        // empty until the first Refresh replaces it.
        Locks = new();
        await InitPremisesFilterOptions();

        _onlineDeviceCommandState.CommandsUpdated += async (_, _) => await Refresh();

        await Refresh();

        InitializeMessageHandlers();
    }

    /// <summary>
    /// Every name gets the same signal state, and an empty sequence gives an empty array.
    /// </summary>
    public static StylizedTextPart[] ToStyledTextParts(
        IEnumerable<string> names,
        SignalState state
    )
    => [.. names.Select(name => new StylizedTextPart(name, state))];

    /// <summary>
    /// The order matters: both grid mappings read _blockLists.Data and _onlineDeviceDetails, so
    /// those are filled by the awaited steps before the collections are rebuilt.
    /// </summary>
    public async Task Refresh()
    {
        await GetCurrentPageOnlineDevices();
        var locks = await FilterLocks();
        await FilterBlockLists();
        await InitializeDeviceDetails();
        OnlineDevicesGridItems = _currentPageOnlineDevices
            .ToOnlineDeviceGridItem(_blockLists.Data, _onlineDeviceDetails)
            .ToObservableCollection();
        Locks = locks
            .ToLockGridItem(_blockLists.Data)
            .ToObservableCollection();
    }

    private async Task FilterCurrentPageOnlineDevices()
    {
        // Skip and take come from the page number and page size, so only one page is fetched and
        // the search below filters that page alone.
        var (skip, take) = OnlineDevicesPagerData.GetPaginationMapping(
            CurrentPage,
            ItemsPerPage
        );
        var onlineDevices = await _onlineDeviceProvider.Get(skip, take);
        if (HasSearchFilter(GridSearchText))
        {
            // Only grid fields that have a selected value type take part; if none are selected,
            // Any is false for every device and the search removes the whole page.
            var selectedFilters = OnlineDevicesGridManager.FieldValueTypePairs
                .Where(tuple => tuple.Value.HasValue);

            var searchWords = GridSearchText!
                .ToSanitizedWords()
                .ToLower();

            // Both sides are lowercased, so matching ignores case, and a device matches when any
            // formatted value of any selected field contains any search word.
            Func<string, bool> contains = element
                => element
                    .ToLower()
                    .ContainsAnyWord(searchWords);

            onlineDevices = onlineDevices
                .Where(device => selectedFilters
                    .Any(filter =>
                        device.GetParsedFormattedPropertyByFieldName(
                            filter.Key,
                            filter.Value!.Value
                        ).Any(contains)
                    )
                )
                .ToList();
        }

        // The total comes from the provider's Count, not from the filtered list, so it stays the
        // same whatever the search text is.
        TotalOnlineDevicesInView = await _onlineDeviceProvider.Count();
        _currentPageOnlineDevices = onlineDevices;
    }

    private async Task<Dictionary<Guid, (Guid?, DisplayDeviceState?, int?, bool, List<OnlineDeviceLog>)>> GetDeviceDetailsByDeviceId(
        List<OnlineDevice> onlineDevices
    )
    {
        // Details for all devices are requested together and awaited as a group; ToDictionary
        // throws if two results share the same device id.
        var deviceDetails = await Task.WhenAll(onlineDevices.Select(GetDeviceDetails).ToList());
        return deviceDetails.ToDictionary(detail => detail.Item1, detail => detail.Item2);
    }

    public string ComposeNonAcceptanceNotReportableTimeStampsString(
        IEnumerable<DateTime> nonAcceptanceEvents,
        bool isReported
    )
    => $" ({string.Join(", ", nonAcceptanceEvents.ToString(IxneZoDateTimeFormat.FullDate))}): " +
        $"{(isReported ? "" : DevicesStrings.NotReportable)}";

    public async Task OnSearchPropertyChanged(string searchText)
    {
        GridSearchText = searchText;
        // IsBusy is cleared only after Refresh completes normally.
        IsBusy = true;
        await Refresh();
        IsBusy = false;
    }

    public void InitOnlineDevicesMessagingHandler()
    {
        // The handler receives the recipient as r instead of capturing this, and the messenger
        // holds it weakly; registering the same recipient for this message type a second time
        // throws.
        WeakReferenceMessenger.Default.Register<DevicesPageViewModel, OnlineDevicesMessage>(
            this,
            (r, m) =>
            {
                r.UpdateBorders(m.Id);
            }
        );
    }

    public async Task SignalDevicesOnClick(Guid onlineDeviceId)
    {
        // Single throws unless exactly one loaded device has this id; a ring count of zero is
        // treated as signalling off.
        short ringCountOnSignal = OnlineDevices.Single(d => d.Id == onlineDeviceId).RingCountOnSignal;
        // For example, a ring count of 3 gives the already-on title and the turn-off text, and 0
        // gives the turn-on question.
        var showConfirmationDialogTitle = ringCountOnSignal == 0
            ? DevicesStrings.SignalingOn
            : DevicesStrings.AlreadyOn;
        var showConfirmationDialogText = ringCountOnSignal == 0
            ? string.Format(DevicesStrings.AreYouSure, DevicesStrings.TurnOn)
            : DevicesStrings.TurnOff;
        var action = await GenericDialogHandler.ShowConfirmationDialogWithGivenActionTexts(
            showConfirmationDialogTitle,
            showConfirmationDialogText,
            DevicesStrings.TurnOn,
            CommonStrings.Cancel,
            DevicesStrings.TurnOff,
            ringCountOnSignal != 0
        );
        if (action == ConfirmationAction.Cancelled)
        {
            return;
        }

        // Confirmed turns signalling on; any other action that is not a cancel sends false and
        // turns it off.
        var response = await _onlineDeviceCommands.SwitchSignalingModeOnOneDevice(onlineDeviceId, action == ConfirmationAction.Confirmed);
        if (response.HasServerSideError || !response.Succeeded)
        {
            await GenericDialogHandler.ShowErrorDialog(response, MessagingService.Instance);
        }
    }

    public async Task SignalLocks(List<Guid> lockIds)
    {
        // Lock ids are sent in groups no larger than the per-signal maximum, one round of requests
        // per group.
        foreach (var lockIdgroup in lockIds.SplitIntoMaximumGroupSize(MAXIMUM_NUMBER_OF_TARGETS_PER_SIGNAL))
        {
            // Without a user network, one request per group is sent with Guid.Empty as the device
            // id.
            List<Guid> assignedOnlineDeviceIds = [Guid.Empty];
            if (HasUserNetwork)
            {
                var assignedOnlineDevicesResponse = await _onlineDeviceCommands.GetAssignedOnlineDevicesRequest(lockIdgroup);
                // The error dialog is asked for before the result is checked, and a failure ends
                // the whole method, so later groups are not sent while earlier ones already were.
                await GenericDialogHandler.ShowErrorDialog(assignedOnlineDevicesResponse, MessagingService.Instance);
                if (
                    assignedOnlineDevicesResponse.HasServerSideError ||
                    !assignedOnlineDevicesResponse.Succeeded
                )
                {
                    return;
                }

                // If no devices are assigned, the inner loop sends nothing for this group.
                assignedOnlineDeviceIds = [.. assignedOnlineDevicesResponse.Content];
            }

            foreach (var onlineDeviceId in assignedOnlineDeviceIds)
            {
                var response = await _onlineDeviceCommands.SignalLocksRequest(onlineDeviceId, lockIdgroup);
                await GenericDialogHandler.ShowErrorDialog(response, MessagingService.Instance);
                if (response.HasServerSideError || !response.Succeeded)
                {
                    // The first failed device request stops all remaining devices and groups.
                    return;
                }
            }
        }
    }

    public async Task SignalLockByLockId(Guid lockId)
    => await SignalLocks([lockId]);

    /// <summary>
    /// Signals every lock the log provider relates to the given log.
    /// </summary>
    public async Task SignalLocksByLogId(Guid logId)
    => await SignalLocks((await _logProvider.GetRelatedLockIds(logId)).ToList());

    public async Task SomethingWentWrongHandleImage(Guid logId)
    => await GenericDialogHandler.ShowImageDialog(MessagingService.Instance, logId);

    public async Task ScheduleFirmwareUpdateHandler(Guid onlineDeviceId, OnlineDeviceProductCode productCode, bool isReportable)
        => await ScheduleJobsHandler(
            DevicesStrings.FirmwareUpdate,
            _onlineDeviceCommands.ScheduleFirmwareUpgradesOnSingleDevice,
            DevicesStrings.FirmwareUpdateConfirmationText,
            productCode,
            MessageBoxImage.Warning,
            [onlineDeviceId],
            _onlineDeviceCommands.AckFirmwareUpdateSchedulingResponse,
            [CommonStrings.Yes, CommonStrings.No],
            [
                FirmwareUpdateUtil.ComposeFirmwareUpdateInformation(locale),
                FirmwareUpdateUtil.FIRMWARE_UPDATE_PARTIAL_QUESTION
            ],
            async (string choiceString, List<Guid> ids) =>
            {
                bool startNow = choiceString == CommonStrings.Yes;
                return await _onlineDeviceCommands.ScheduleFirmwareUpgradesOnSingleDevice(ids[0], startNow);
            },
            overrideErrorMessage
                => overrideErrorMessage ?? string.Format(DevicesStrings.FirmwareUpdateAreYouSure, DevicesStrings.Schedule)
        );

    public async Task ExecuteFirmwareUpdateHandler(Guid onlineDeviceId, OnlineDeviceProductCode productCode, bool isReportable)
        => await ScheduleJobsHandler(
            DevicesStrings.FirmwareUpdate,
            async _ => await _onlineDeviceCommands.ExecuteJobOnImmediateDeviceAsync(onlineDeviceId, OnlineDeviceJob.DoFirmwareUpdate),
            DevicesStrings.FirmwareUpdateConfirmationText,
            productCode,
            MessageBoxImage.Warning,
            [onlineDeviceId],
            _onlineDeviceCommands.AckFirmwareUpdateStartResponse,
            [FirmwareUpdateUtil.ComposeFirmwareUpdateInformation(locale)],
            [false],
            (_, _) => Task.FromResult(new Response()),
            _ => string.Format(DevicesStrings.FirmwareUpdateAreYouSure, DevicesStrings.Start)
        );

    public async Task ScheduleBirthCertificate(Guid onlineDeviceId, OnlineDeviceProductCode productCode, bool isReportable)
        => await ScheduleJobsHandler(
            DevicesStrings.BirthCertificate,
            _onlineDeviceCommands.ScheduleBirthCertificateOnSingleDeviceRequest,
            productCode,
            MessageBoxImage.Question,
            [onlineDeviceId],
            _onlineDeviceCommands.AckBirthCertificateResponse,
            _ => string.Format(DevicesStrings.BirthCertificateAreYouSure, DevicesStrings.Order)
        );

    public async Task ShowEventHistoryOnClick(Guid onlineDeviceId)
    => await GenericDialogHandler.ShowOnlineDeviceLogsDialog(
        MessagingService.Instance,
        onlineDeviceId,
        _onlineDeviceProvider,
        _onlineDeviceCommands);

    public async Task ShowReportInformationHandler(Guid onlineDeviceId)
    => await GenericDialogHandler.ShowReportabilityDialog(
        MessagingService.Instance,
        onlineDeviceId,
        _onlineDeviceCommands);
}
