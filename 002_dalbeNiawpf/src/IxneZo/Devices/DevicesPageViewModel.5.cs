using dalbeNia.wpf.Common;
using dalbeNia.wpf.IxneZo.OnlineDevices.NetworkModuleProperties;
using dalbeNia.wpf.IxneZo.OnlineDevices.OnlineModuleProperties;
using dalbeNia.wpf.IxneZo.OnlineDevices;
using JaldaTra.Application.Services;
using JaldaTra.Presentation;
using JaldaTra.Shared.OnlineDevices;
using JaldaTra.Shared.Premises;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using dalbeNia.wpf.IxneZo.Devices.Diagnostics;
using dalbeNia.wpf.IxneZo.Devices.Mappers;
using JaldaTra.Shared.NetworkModules;

namespace dalbeNia.wpf.IxneZo.Devices;

public partial class DevicesPageViewModel : PremisesFilterPage
{
    /// <summary>
    /// Any running countdown is stopped first, so a device switch never leaves two timers updating
    /// the same menu item.
    /// </summary>
    private void HandleDiagnostics(OnlineDevice device)
    {
        StopDiagnosticsCountdownTimer();

        var diagResult = DevicesDiagnosticsMappers.ToMenuItemState(device);
        // A null state leaves the menu item exactly as it was.
        if (diagResult is null)
        {
            return;
        }

        RequestDiagnosticsLogsMenuItem.Visibility =
            diagResult.IsVisible ? Visibility.Visible : Visibility.Collapsed;

        RequestDiagnosticsLogsMenuItem.IsEnabled = diagResult.IsEnabled;
        RequestDiagnosticsLogsMenuItem.Header = diagResult.Header;

        // Only a device whose diagnostics request has been received gets a live countdown; every
        // other state keeps the header set above.
        if (device.DiagnosticsState != DiagnosticsState.RequestReceived)
        {
            return;
        }

        var timeLeft = DevicesDiagnosticsMappers.GetTimeLeft(device);
        // A zero or negative time left starts no timer and leaves the header from the mapper in
        // place.
        if (timeLeft > TimeSpan.Zero)
        {
            StartDiagnosticsCountdownTimer(timeLeft);
        }
    }

    /// <summary>
    /// Callers must stop any existing timer first; this method overwrites the field without
    /// stopping the old one.
    /// </summary>
    private void StartDiagnosticsCountdownTimer(TimeSpan timeLeft)
    {
        _diagnosticsTimeLeft = timeLeft;

        // DispatcherTimer ticks on the UI thread, so the tick handler can update the menu item
        // directly.
        _diagnosticsCountdownTimer = new System.Windows.Threading.DispatcherTimer
        {
            Interval = TimeSpan.FromSeconds(1)
        };

        _diagnosticsCountdownTimer.Tick += OnDiagnosticsCountdownTick;
        _diagnosticsCountdownTimer.Start();
    }

    /// <summary>
    /// Does nothing when no timer is running, so it can be called unconditionally.
    /// </summary>
    private void StopDiagnosticsCountdownTimer()
    {
        if (_diagnosticsCountdownTimer is null)
        {
            return;
        }

        // Unsubscribing before dropping the reference means a stopped timer can never call the
        // handler again.
        _diagnosticsCountdownTimer.Tick -= OnDiagnosticsCountdownTick;
        _diagnosticsCountdownTimer.Stop();
        _diagnosticsCountdownTimer = null;
    }

    private void OnDiagnosticsCountdownTick(object? sender, EventArgs e)
    {
        if (RequestDiagnosticsLogsMenuItem is null)
        {
            StopDiagnosticsCountdownTimer();
            return;
        }

        // Each tick removes one second, e.g. 90 s left becomes 89 s after the first tick.
        _diagnosticsTimeLeft -= TimeSpan.FromSeconds(1);
        string? header = DevicesDiagnosticsMappers.FormatTimeLeftHeader(_diagnosticsTimeLeft);

        // A non-null header means the countdown is still running; null is treated as finished.
        if (header is not null)
        {
            RequestDiagnosticsLogsMenuItem.Header = header;
            return;
        }

        // The end header shows local time as two-digit hours and minutes, e.g. 9:05 becomes
        // "09:05".
        var now = DateTime.Now;
        RequestDiagnosticsLogsMenuItem.Header = string.Format(DevicesStrings.EndDiagnosticsLogsRequestedAt,
            $"{now.Hour:D2}:{now.Minute:D2}");

        // Disabled so a new diagnostics request cannot be sent from the finished item.
        RequestDiagnosticsLogsMenuItem.IsEnabled = false;

        StopDiagnosticsCountdownTimer();
    }

    private Task OpenOnlineDevicePropertiesWindow(List<Guid> ids)
    {
        // Properties open only for a single selection; zero or several ids do nothing.
        if (ids.Count != 1)
        {
            return Task.CompletedTask;
        }

        if (OnlineDevices.Any())
        {
            // The id must be in OnlineDevices; First throws otherwise.
            var onlineDevice = OnlineDevices.First(x => x.Id == ids[0]);

            var productCode = onlineDevice.ProductCode;

            // Em6Mcom and Em6Scom open the network module window; every other product code opens
            // the online module window.
            bool isNetworkModule = productCode switch
            {
                OnlineDeviceProductCode.Em6Mcom => true,
                OnlineDeviceProductCode.Em6Scom => true,
                _ => false
            };

            if (!isNetworkModule)
            {
                var onlineModulePropertiesWindow = _windowLocator.ResolveWindow<OnlineModuleProperties>();

                var onlineModulePropertiesViewModel =
                    _viewModelLocator.Resolve<OnlineModulePropertiesViewModel>(onlineDevice);

                onlineModulePropertiesWindow.Owner = System.Windows.Application.Current.MainWindow;
                onlineModulePropertiesWindow.DataContext = onlineModulePropertiesViewModel;

                // Initialize runs before ShowDialog because ShowDialog blocks until the window is
                // closed.
                onlineModulePropertiesViewModel.Initialize();

                onlineModulePropertiesWindow.ShowDialog();
            }
            else
            {
                var onlineModulePropertiesWindow = _windowLocator.ResolveWindow<NetworkModuleProperties>();

                var onlineModulePropertiesViewModel =
                    _viewModelLocator.Resolve<NetworkModulePropertiesViewModel>(onlineDevice);

                onlineModulePropertiesWindow.Owner = System.Windows.Application.Current.MainWindow;
                onlineModulePropertiesWindow.DataContext = onlineModulePropertiesViewModel;

                onlineModulePropertiesViewModel.Initialize();

                onlineModulePropertiesWindow.ShowDialog();
            }
        }

        return Task.CompletedTask;
    }

    private async Task OnlineModuleDoubleClicked(MouseButtonEventArgs args)
    {
        // First throws when OnlineDevices is empty.
        await OpenOnlineDevicePropertiesWindow(new List<Guid> { OnlineDevices.First().Id });
    }

    private async Task ShowClearLocksDialog(List<Guid> lockIds)
    {
        // An empty selection opens nothing and queries nothing.
        if (!lockIds.Any())
        {
            return;
        }
        
        // If a clear is already planned for these locks, the operator is told so and no second
        // dialog is opened.
        var isAlreadyPlanned = await _processPendingActionService.IsClearLockAlreadyPlannedWithIds(lockIds);
        if (isAlreadyPlanned)
        {
            await CommonPopUpHelper.SetContentAndShow(new PopUpTitleContentItem
            {
                Title = DevicesStrings.ClearLocksAlreadyPlannedTitle,
                Content = DevicesStrings.ClearLocksAlreadyPlannedContent
            }, false);
            return;
        }

        var page = _windowLocator.ResolveWindow<ClearLocks>();
        page.Owner = System.Windows.Application.Current.MainWindow;

        // The view model gets the window's Close so it can close its own dialog.
        var vm = _viewModelLocator.Resolve<ClearLocksViewModel>(lockIds, page.Close);
        page.DataContext = vm;
        // Cleanup runs on Closed, so it happens however the window is closed.
        page.Closed += (_, _) => vm.Cleanup();
        page.ShowDialog();
    }

    private async Task ShowSendAuditTrailsRequestPopup(List<Guid> lockIds)
    {
        var lockCount = lockIds.Count;
        var popUpViewTypeBase =
            new PopUpYesNoCancelCheckBoxContent(string.Format(LockStrings.SendAuditTrailRequestPopUpContent,
                lockCount));

        int result = await CommonPopUpHelper.SetContentAndShow(popUpViewTypeBase);

        // Yes creates the requests using the sending option chosen in the popup and reports how
        // many were created.
        if (result == (int)StandardDialogResult.YesOrAccept)
        {
            int createdRequestsCount =
                await _auditTrailService.CreateRequestsForLocksWithMatchingPremises(lockIds,
                    popUpViewTypeBase.UserChoice);

            await CommonPopUpHelper.SetContentAndShow(
                new PopUpCountContent(
                    string.Format(LockStrings.RequestsAddedToQueuePopUpContent, createdRequestsCount)), false);
        }
        else if (result == (int)StandardDialogResult.No &&
                 popUpViewTypeBase.UserChoice == RequestSendingOption.Immediately)
        {
            await CommonPopUpHelper.SetContentAndShow(
                new PopUpCountContent(LockStrings.GoToSecureEventsPopUpTitle), false);
        }
    }

    private async Task ShowSendConnectionTestRequestPopup(List<Guid> onlineDeviceIds)
    {
        int result = await CommonPopUpHelper.SetContentAndShow(
            new PopUpYesNoContent(string.Format(OnlineDeviceStrings.SendConnectionTestRequestPopUpContent,
                onlineDeviceIds.Count)));

        if (result != (int)StandardDialogResult.YesOrAccept)
        {
            return;
        }

        // Devices are handled one after another, and each device gets its own result popup before
        // the next request is sent.
        foreach (var onlineDeviceId in onlineDeviceIds)
        {
            Guid networkModuleId = await ResolveNetworkModuleId(onlineDeviceId);
            var onlineDevice = _onlineDeviceService.TryGet(networkModuleId);

            await SendNetworkModuleTaskRequest(networkModuleId,
                onlineDevice?.Name ?? networkModuleId.ToString(),
                OnlineDeviceStrings.ConnectionTestRequestSent,
                NetworkModuleTaskType.ConnectionTest);
        }
    }

    private async Task ShowSendDeviceSetupRefreshPopup(List<Guid> onlineDeviceIds)
    {
        int result = await CommonPopUpHelper.SetContentAndShow(
            new PopUpYesNoContent(string.Format(OnlineDeviceStrings.SendDeviceSetupRefreshRequestPopUpContent,
                onlineDeviceIds.Count)));

        if (result != (int)StandardDialogResult.YesOrAccept)
        {
            return;
        }

        foreach (var onlineDeviceId in onlineDeviceIds)
        {
            Guid networkModuleId = await ResolveNetworkModuleId(onlineDeviceId);
            var onlineDevice = _onlineDeviceService.TryGet(networkModuleId);

            await SendNetworkModuleTaskRequest(networkModuleId,
                onlineDevice?.Name ?? networkModuleId.ToString(),
                OnlineDeviceStrings.DeviceSetupRefreshRequestSent,
                NetworkModuleTaskType.DeviceSetupRefresh);
        }
    }

    /// <summary>
    /// Network modules and unknown devices are addressed by their own id; any other device is
    /// addressed through its dependent network module.
    /// </summary>
    private async Task<Guid> ResolveNetworkModuleId(Guid onlineDeviceId)
    {
        var onlineDevice = _onlineDeviceService.TryGet(onlineDeviceId);
        
        if (onlineDevice is null || onlineDevice.ProductCode is OnlineDeviceProductCode.Em6Mcom or OnlineDeviceProductCode.Em6Scom)
        {
            return onlineDeviceId;
        }

        var (networkModuleId, _) = await _networkModuleService.FetchDependentNetworkModuleIdForOnlineDevice(onlineDeviceId);
        // With no dependent network module the request goes to the device's own id.
        return networkModuleId ?? onlineDeviceId;
    }

    private async Task ShowSendAuditTrailsRequestForOnlineDevicePopup(List<Guid> onlineDeviceIds)
    {
        int result = await CommonPopUpHelper.SetContentAndShow(
            new PopUpYesNoContent(string.Format(OnlineDeviceStrings.SendAuditTrailsRequestPopUpContent,
                onlineDeviceIds.Count)));

        if (result != (int)StandardDialogResult.YesOrAccept)
        {
            return;
        }

        foreach (var onlineDeviceId in onlineDeviceIds)
        {
            Guid networkModuleId = await ResolveNetworkModuleId(onlineDeviceId);
            var onlineDevice = _onlineDeviceService.TryGet(networkModuleId);

            await SendNetworkModuleTaskRequest(networkModuleId,
                onlineDevice?.Name ?? networkModuleId.ToString(),
                OnlineDeviceStrings.AuditTrailsRequestSent,
                NetworkModuleTaskType.AuditTrails);
        }
    }

    private async Task SendNetworkModuleTaskRequest(Guid networkModuleId, string onlineDeviceName,
        string requestSendSucceededMessage, NetworkModuleTaskType type)
    {
        string requestTitle = type.ToFriendlyString();
        var result =
            await _networkModuleTaskRequestsService.CreateAndSendNetworkModuleTaskRequestForSpecificOnlineDevice(
                networkModuleId, type);
        
        // A null Error means the request was created and sent.
        if (result.Error == null)
        {
            await CommonPopUpHelper.SetContentAndShow(new PopUpImageContent
            {
                ImageType = ImageTypesInPopUps.Success,
                Title = new PopUpTitleContentItem
                {
                    Icon = Icons.HexagonCheckGreen,
                    Title = requestTitle,
                },
                MessageBlocks = new List<string>
                {
                    string.Format(requestSendSucceededMessage, onlineDeviceName),
                    OnlineDeviceStrings.WorkOrderCreated
                }
            }, false);
        }
        else
        {
            await CommonPopUpHelper.SetContentAndShow(new PopUpImageContent
            {
                ImageType = ImageTypesInPopUps.Warning,
                Title = new PopUpTitleContentItem
                {
                    Icon = Icons.HexagonWarningRed,
                    Title = requestTitle
                },
                MessageBlocks = new List<string>
                {
                    string.Format(result.Error, onlineDeviceName),
                }
            }, false);
        }
    }

    private async Task ShowSendRebootRequestPopup(List<Guid> onlineDeviceIds)
    {
        int result = await CommonPopUpHelper.SetContentAndShow(
            new PopUpYesNoContent(string.Format(OnlineDeviceStrings.SendRebootRequestPopUpContent,
                onlineDeviceIds.Count)));

        if (result != (int)StandardDialogResult.YesOrAccept)
        {
            return;
        }

        foreach (var onlineDeviceId in onlineDeviceIds)
        {
            Guid networkModuleId = await ResolveNetworkModuleId(onlineDeviceId);
            var onlineDevice = _onlineDeviceService.TryGet(networkModuleId);

            await SendNetworkModuleTaskRequest(networkModuleId,
                onlineDevice?.Name ?? networkModuleId.ToString(),
                OnlineDeviceStrings.RebootRequestSent,
                NetworkModuleTaskType.Reboot);
        }
    }

    private async Task ShowSendSoftwareUpdateRequestPopup(List<Guid> onlineDeviceIds)
    {
        int result = await CommonPopUpHelper.SetContentAndShow(
            new PopUpYesNoContent(string.Format(OnlineDeviceStrings.SendSoftwareUpdateRequestPopUpContent,
                onlineDeviceIds.Count)));

        if (result != (int)StandardDialogResult.YesOrAccept)
        {
            return;
        }

        foreach (var onlineDeviceId in onlineDeviceIds)
        {
            Guid networkModuleId = await ResolveNetworkModuleId(onlineDeviceId);
            var onlineDevice = _onlineDeviceService.TryGet(networkModuleId);

            await SendNetworkModuleTaskRequest(networkModuleId,
                onlineDevice?.Name ?? networkModuleId.ToString(),
                OnlineDeviceStrings.SoftwareUpdateRequestSent,
                NetworkModuleTaskType.SoftwareUpdate);
        }
    }

    private async Task ShowSendDiagnosticsLogsRequestPopup(List<Guid> onlineDeviceIds)
    {
        int result = await CommonPopUpHelper.SetContentAndShow(
            new PopUpYesNoContent(string.Format(OnlineDeviceStrings.SendDiagnosticsRequestPopUpContent,
                onlineDeviceIds.Count)));

        if (result != (int)StandardDialogResult.YesOrAccept)
        {
            return;
        }

        foreach (var onlineDeviceId in onlineDeviceIds)
        {
            Guid networkModuleId = await ResolveNetworkModuleId(onlineDeviceId);
            var onlineDevice = _onlineDeviceService.TryGet(networkModuleId);

            await SendNetworkModuleTaskRequest(networkModuleId,
                onlineDevice?.Name ?? networkModuleId.ToString(),
                OnlineDeviceStrings.DiagnosticsRequestSent,
                NetworkModuleTaskType.Diagnostics);
        }
    }

    private async Task UpdateOverflowButtonBarIsEnabled()
    {
        // The overflow bar is always disabled unless the page is showing data.
        if (PageContentStateService.CurrentState == PageContentState.ShowData)
        {
            var quickActions = await _quickActions;
            // OfType ignores entries that are not IQuickAction; one enabled action is enough to
            // enable the bar.
            bool isAtLeastOneActionEnabled = quickActions.OfType<IQuickAction>().Any(x => x.IsEnabled);
            OverflowButtonBarIsEnabled = isAtLeastOneActionEnabled;
        }
        else
        {
            OverflowButtonBarIsEnabled = false;
        }
    }
}
