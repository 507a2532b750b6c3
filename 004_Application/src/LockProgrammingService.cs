/*
 * Builds a programming screen for a set of selected lock devices and queues the background work
 * that programs them. FindMatches lays out a Devices block and an Action block and returns them
 * through Primary.TakePendingBlocks, while Resolve adds pages to the Tasks pager, each with a
 * loader that returns one ErrorReport list. The Prepare, Program and Transfer loaders collect
 * per-device requests into a lock operation from lockManager, run it once, and merge its reports
 * with the reports for devices they skipped. Only the Program/Transfer loader writes deviceLevels,
 * and FindMatches reads it. A FindMatches call made after that loader finishes is the one that
 * shows each device's outcome as a note and status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JaldaTra.Application.Devices;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;
using JaldaTra.Application;

/// <summary>
/// Fields copy the primary-constructor parameters so that the loader lambdas queued in Tasks can
/// reach the services later.
/// </summary>
public class LockProgrammingService(ILockQueryService lockQueryService, ILockCommandService lockCommandService,
    ILockDisplayService lockDisplayService, ILockManager lockManager, IClientEvents clientEvents,
    ILockRepository lockRepository) : ScheduleMatcher<ProgramLocksRouteParameters>
{
    private readonly ILockQueryService lockQueryService = lockQueryService;
    private readonly ILockCommandService lockCommandService = lockCommandService;
    private readonly ILockRepository lockRepository = lockRepository;
    private readonly ILockDisplayService lockDisplayService = lockDisplayService;
    private readonly ILockManager lockManager = lockManager;
    private readonly IClientEvents clientEvents = clientEvents;
    public EntryPager Tasks = new EntryPager();
    /// <summary>
    /// Outcome level per device id, filled from operation reports by ProgramDevicesAsync and read
    /// by AddDevicesSection and AddStatusNote; a device with no entry is treated the same as
    /// Level.Low.
    /// </summary>
    private readonly Dictionary<Guid, Level> deviceLevels = new Dictionary<Guid, Level>();

    /// <summary>
    /// When completed is false the result is always the incomplete text, whatever the action.
    /// </summary>
    private static string GetStatusText(ProgrammingAction action, bool completed)
    {
        if (!completed)
        {
            return SharedStrings.ProgrammingIncomplete;
        }

        switch (action)
        {
            case ProgrammingAction.Prepare:
                return SharedStrings.ProgrammingPrepared;
            case ProgrammingAction.Program:
                return SharedStrings.Programmed;
            // Transfer maps to the incomplete text even when completed is true, so a transfer
            // never shows a finished status here.
            case ProgrammingAction.Transfer:
                return SharedStrings.ProgrammingIncomplete;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// The checks run in order, so a report that is both reportable and retryable becomes Low, and
    /// the cancellation check applies only to reports that are neither.
    /// </summary>
    private static Level GetLevel(ErrorReport report)
    {
        if (report.IsReportable)
        {
            return Level.Low;
        }

        if (report.IsRetryable)
        {
            return Level.Medium;
        }

        if (report.InnerException is OperationCanceledException)
        {
            return Level.Critical;
        }

        return Level.High;
    }

    /// <summary>
    /// Puts the Aborted text in the last text pair of DataText, while CreateErrorNote fills the
    /// earlier text/tooltip pair instead.
    /// </summary>
    private static DataText CreateAbortedNote()
    {
        return new DataText(string.Empty, default, null, null, null, false, false, null, null, null,
            SharedStrings.Aborted, SharedStrings.Aborted, true);
    }

    private static DataText CreateErrorNote(string text, string tooltip)
    {
        return new DataText(string.Empty, default, null, null, null, false, false, null, text, tooltip,
            null, null, true);
    }

    /// <summary>
    /// An unlocked device shows its model, and a locked one shows the fixed hybrid lock text.
    /// </summary>
    private static string GetTypeText(ProgramLocksDevice device)
    {
        if (!device.IsLocked)
        {
            return device.Model;
        }

        return SharedStrings.HybridLock;
    }

    /// <summary>
    /// The Devices block goes first and the Action block second; both are collected on Primary and
    /// returned in one list.
    /// </summary>
    public override List<TextBlock> FindMatches(ProgramLocksRouteParameters parameters, ProgramLocksRouteParameters? previousParameters)
    {
        AddDevicesSection(parameters.SelectedDevices, parameters.SelectedAction);
        AddActionSection(parameters.SelectedAction);
        return Primary.TakePendingBlocks();
    }

    /// <summary>
    /// With no selected devices no page is added and Tasks comes back unchanged, so nothing runs.
    /// </summary>
    public override IItemProvider Resolve(ProgramLocksRouteParameters parameters, ProgramLocksRouteParameters? previousParameters)
    {
        if (parameters.SelectedDevices.Count > 0)
        {
            switch (parameters.SelectedAction)
            {
                case ProgrammingAction.Prepare:
                    AddPrepareTask(parameters.SelectedDevices);
                    break;
                case ProgrammingAction.Program:
                    // The reset page is added before prepare and program, so renames of changed
                    // devices come first in the pager for Program.
                    AddResetLocksTask(parameters.SelectedDevices, previousParameters?.SelectedDevices);
                    AddPrepareTask(parameters.SelectedDevices);
                    AddProgramTask(parameters.SelectedDevices);
                    break;
                case ProgrammingAction.Transfer:
                    AddPrepareTask(parameters.SelectedDevices);
                    AddTransferTask(parameters.SelectedDevices);
                    break;
            }
        }

        return Tasks;
    }

    /// <summary>
    /// Each device gets one text item holding its detail rows, its status note and a status row
    /// whose text depends on deviceLevels.
    /// </summary>
    private void AddDevicesSection(IReadOnlyList<ProgramLocksDevice> devices, ProgrammingAction action)
    {
        var section = Primary.AddBlock(SharedStrings.Devices);

        foreach (var device in devices)
        {
            var block = section.AddTextItem(string.Empty, $"{device}", null, true, false, false);
            AddStatusNote(block, device.Id);

            if (!string.IsNullOrEmpty(device.PlacementCode))
            {
                block.AddTextItem(SharedStrings.PlacementCode, device.PlacementCode, null, true, false, false);
            }

            block.AddTextItem(SharedStrings.Name, device.PlacementName, null, true, false, false);
            block.AddTextItem(SharedStrings.Premises, device.Description, null, true, false, false);
            block.AddTextItem(SharedStrings.Type, GetTypeText(device), null, true, false, false);

            // For an active device the address goes into a labeled text with an empty label
            // instead of the plain value.
            if (device.IsActive)
            {
                block.AddTextItem(SharedStrings.ProductCode, null, null, true, false, false)
                    .AddLabeledText(device.Address, string.Empty, null);
            }
            else
            {
                block.AddTextItem(SharedStrings.ProductCode, device.Address, null, true, false, false);
            }

            if (!string.IsNullOrEmpty(device.Version))
            {
                block.AddTextItem(SharedStrings.SerialNumber, device.Version, null, true, false, false);
            }

            // No tags adds no row, one tag is shown inline, and several give a summary such as "3
            // features" with one child row per tag.
            if (device.Tags.Length != 0)
            {
                if (device.Tags.Length == 1)
                {
                    block.AddTextItem(SharedStrings.Features, device.Tags[0], null, true, false, false);
                }
                else
                {
                    var features = block.AddTextItem(SharedStrings.Features,
                        $"{device.Tags.Length} {SharedStrings.Features.ToLower()}", null, true, false, false);
                    foreach (var feature in device.Tags)
                    {
                        features.AddTextItem(string.Empty, feature, null, true, false, false);
                    }
                }
            }

            if (!string.IsNullOrEmpty(device.Label))
            {
                block.AddTextItem(SharedStrings.KeyBlockingGroup, device.Label, null, true, false, false);
            }

            // Completed is true when the device has no recorded level or its level is Low; for
            // example, before any program run every device counts as completed.
            var completed = !deviceLevels.TryGetValue(device.Id, out var level) || level == Level.Low;
            var statusText = GetStatusText(action, completed);

            // If the status text equals the device's SerialNumber it is shown as plain text;
            // otherwise it is shown with SerialNumber as its label.
            if (statusText == device.SerialNumber)
            {
                block.AddTextItem(SharedStrings.Status, statusText, null, true, false, false);
            }
            else
            {
                block.AddTextItem(SharedStrings.Status, null, null, true, false, false)
                    .AddLabeledText(statusText, device.SerialNumber, null);
            }
        }
    }

    /// <summary>
    /// Adds no note for a device with no recorded level or a Low one; Medium, High and Critical add
    /// the skipped, failed and aborted notes.
    /// </summary>
    private void AddStatusNote(TextBlock block, Guid deviceId)
    {
        if (!deviceLevels.TryGetValue(deviceId, out var level))
        {
            return;
        }

        if (level == Level.Low)
        {
            return;
        }

        DataText? note;
        switch (level)
        {
            case Level.Medium:
                note = CreateErrorNote(SharedStrings.ProgrammingSkipped, SharedStrings.ProgrammingSkipped);
                break;
            case Level.High:
                note = CreateErrorNote(SharedStrings.Failed, SharedStrings.Failed);
                break;
            case Level.Critical:
                note = CreateAbortedNote();
                break;
            default:
                note = null;
                break;
        }

        if (note is not null)
        {
            block.Notes.Add(note);
        }
    }

    /// <summary>
    /// An action outside the three known values falls back to the enum member's name.
    /// </summary>
    private void AddActionSection(ProgrammingAction action)
    {
        string actionText;
        switch (action)
        {
            case ProgrammingAction.Transfer:
                actionText = SharedStrings.TransferToProgrammingKeyAction;
                break;
            case ProgrammingAction.Program:
                actionText = SharedStrings.ProgramDevicesAction;
                break;
            case ProgrammingAction.Prepare:
                actionText = SharedStrings.ProgramDevicesOTAAction;
                break;
            default:
                actionText = action.ToString();
                break;
        }

        Primary.AddBlock(SharedStrings.Action).AddTextItem(string.Empty, actionText, null, true, false, false);
    }

    /// <summary>
    /// Needs the previous selection to compare against, so the first Resolve call, where
    /// previousParameters is null, never adds a reset page.
    /// </summary>
    private void AddResetLocksTask(IReadOnlyList<ProgramLocksDevice> devices, IReadOnlyList<ProgramLocksDevice>? previousDevices)
    {
        if (previousDevices == null)
        {
            return;
        }

        // Keeps only S50 devices whose id was also selected before but which are no longer equal
        // to that earlier entry; new devices and unchanged ones are left out.
        var changedDevices = devices
            .Where(device => device.DeviceType == DeviceType.S50
                && previousDevices.Any(previous => device.Id == previous.Id && !device.Equals(previous)))
            .ToList();

        if (changedDevices.Count > 0)
        {
            var task = Tasks.AddPage(SharedStrings.UpdatingDevices, false);
            task.AddLoader(() => ResetLocksAsync(changedDevices));
            task.Limit = changedDevices.Count;
        }
    }

    /// <summary>
    /// Renames each device to its Address one at a time and adds an empty report for each; there is
    /// no catch here, so an exception from RenameLock stops the loop and reaches the caller of the
    /// loader.
    /// </summary>
    private async Task<List<ErrorReport>> ResetLocksAsync(List<ProgramLocksDevice> devices)
    {
        var results = new List<ErrorReport>();

        foreach (var device in devices)
        {
            await lockCommandService.RenameLock(device.Id, device.Address);
            clientEvents.OnProgrammingProgress(this, LogLevel.Information);
            results.Add(ErrorReport.Empty());
        }

        return results;
    }

    /// <summary>
    /// Limit is the device count, matching the one progress event or submitted request each device
    /// produces in the loader.
    /// </summary>
    private void AddPrepareTask(IReadOnlyList<ProgramLocksDevice> devices)
    {
        var task = Tasks.AddPage(SharedStrings.PrepairingProgramming, false);
        task.AddLoader(() => PrepareDevicesAsync(devices.ToList()));
        task.Limit = devices.Count;
    }

    private void AddProgramTask(IReadOnlyList<ProgramLocksDevice> devices)
    {
        var task = Tasks.AddPage(SharedStrings.ProgrammingLocks, false);
        task.AddLoader(() => ProgramDevicesAsync(devices.ToList(), ProgrammingAction.Program));
        task.Limit = devices.Count;
    }

    private void AddTransferTask(IReadOnlyList<ProgramLocksDevice> devices)
    {
        var task = Tasks.AddPage(SharedStrings.TransferringToProgrammingKey, false);
        task.AddLoader(() => ProgramDevicesAsync(devices.ToList(), ProgrammingAction.Transfer));
        task.Limit = devices.Count;
    }

    /// <summary>
    /// Reports for devices that are skipped or fail come first in the result, followed by whatever
    /// the executed operation reports.
    /// </summary>
    private async Task<List<ErrorReport>> PrepareDevicesAsync(List<ProgramLocksDevice> devices)
    {
        var operation = lockManager.GetLockState(ProgrammingAction.Prepare);
        var results = new List<ErrorReport>();

        foreach (var device in devices)
        {
            try
            {
                // Devices whose status is anything but Planned count as done with an empty report
                // and send no request.
                if (device.Status != DeviceStatus.Planned)
                {
                    clientEvents.OnProgrammingProgress(this, LogLevel.Information);
                    results.Add(ErrorReport.Empty());
                    continue;
                }

                // The ExpiresOn value decides whether a request is sent; a missing value or
                // Guid.Empty gives a BlocklistNotSet report instead.
                var blocklistId = device.ExpiresOn;
                if (blocklistId.HasValue && blocklistId.Value != Guid.Empty)
                {
                    var request = new LockRequest(device.Id, device.ParentId, device.PlacementName,
                        device.PlacementCode, device.Address, device.Status, device.DeviceType,
                        device.Version, string.Empty, device.WorkType);
                    operation.Submit(request);
                }
                else
                {
                    clientEvents.OnProgrammingProgress(this, LogLevel.Information);
                    // The feedback text is formatted with the device itself, so it relies on the
                    // device's string form.
                    results.Add(ErrorReport.Create(string.Format(SharedStrings.PrepareFeedbackText, device),
                        device.Id, SharedStrings.BlocklistNotSet));
                }
            }
            catch (IxneZoRestException exception)
            {
                clientEvents.OnProgrammingProgress(this, LogLevel.Information);
                results.Add(ErrorReport.CreateFromRestException(string.Format(SharedStrings.PrepareFeedbackText, device),
                    device.Id, exception));
            }
        }

        // Runs once after the loop, so all submitted requests are executed together, even when
        // every device was skipped.
        await operation.ExecuteAsync();
        results.AddRange(operation.GetOperationLocks);

        return results;
    }

    /// <summary>
    /// Serves both Program and Transfer, which differ in where device data is fetched from, how the
    /// request is built, and whether premise roles are updated.
    /// </summary>
    private async Task<List<ErrorReport>> ProgramDevicesAsync(List<ProgramLocksDevice> devices, ProgrammingAction action)
    {
        var operation = lockManager.GetLockState(action);
        var isTransfer = action == ProgrammingAction.Transfer;
        var results = new List<ErrorReport>();

        foreach (var device in devices)
        {
            try
            {
                IDevice lockDevice;
                if (isTransfer)
                {
                    // Transfer takes the device from the display service, while Program asks the
                    // query service for an instance of the given device type.
                    lockDevice = await lockDisplayService.GetDeviceDisplayInfo(device.Id);
                }
                else
                {
                    lockDevice = await lockQueryService.GetDeviceInstance(device.Id, device.DeviceType);
                }

                var isMaximus = await lockRepository.IsMaximusCylinder(lockDevice.Cylinder);

                // An already programmed lock is reported and skipped before the readiness check,
                // so it gets only the LockAlreadyProgrammed report.
                if (lockDevice.IsProgrammed)
                {
                    clientEvents.OnProgrammingProgress(this, LogLevel.Information);
                    results.Add(ErrorReport.Create(string.Format(SharedStrings.ProgramFeedbackText, device),
                        device.Id, SharedStrings.LockAlreadyProgrammed));
                    continue;
                }

                if (!lockDevice.IsCurrentlyReadyForProgramming)
                {
                    clientEvents.OnProgrammingProgress(this, LogLevel.Information);
                    results.Add(ErrorReport.Create(string.Format(SharedStrings.ProgramFeedbackText, device),
                        device.Id, SharedStrings.LockInIncorrectState));
                    continue;
                }

                LockRequest request;
                if (isTransfer)
                {
                    request = new LockRequest(lockDevice.Id, lockDevice.VersionId, lockDevice.Name, lockDevice.Placement,
                        lockDevice.Cylinder, lockDevice.Status, lockDevice.Type, lockDevice.SerialNumber,
                        lockDevice.TimeZoneId, lockDevice.WorkType);
                }
                else
                {
                    // For Program, the name, placement, address, status and version come from the
                    // selected device rather than the fetched instance. The type becomes S50
                    // whenever the lock's cylinder is a Maximus one.
                    request = new LockRequest(lockDevice.Id, lockDevice.VersionId, device.PlacementName,
                        device.PlacementCode, device.Address, device.Status,
                        isMaximus ? DeviceType.S50 : lockDevice.Type, device.Version,
                        lockDevice.TimeZoneId, lockDevice.WorkType);
                }

                operation.Submit(request);
            }
            catch (IxneZoRestException exception)
            {
                clientEvents.OnProgrammingProgress(this, LogLevel.Information);
                results.Add(ErrorReport.CreateFromRestException(string.Format(SharedStrings.ProgramFeedbackText, device),
                    device.Id, exception));
            }
        }

        // Like PrepareDevicesAsync, every request is executed in one call after the loop.
        await operation.ExecuteAsync();

        // For Program, the ids of all selected devices are passed, including those that were
        // skipped or failed above.
        if (!isTransfer)
        {
            lockCommandService.AddInUseLocksToPremiseRoles(devices.Select(device => device.Id).ToList());
        }

        var operationResults = operation.GetOperationLocks;
        results.AddRange(operationResults);

        // Only operation reports that carry a RequestId update deviceLevels; if several share an
        // id, the last one wins, and the skip reports built above leave the levels untouched.
        foreach (var report in operationResults.Where(report => report.RequestId.HasValue))
        {
            deviceLevels[report.RequestId!.Value] = GetLevel(report);
        }

        return results;
    }
}
