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

// Moved out of DevicesPageViewModel.DiagnosticsAndProperties.cs: the pop-up form of the page's requests. These members show
// their questions through a pop-up layer (CommonPopUpHelper, PopUpYesNoContent, PopUpCountContent,
// PopUpImageContent, StandardDialogResult) and texts (OnlineDeviceStrings, LockStrings) that nothing in
// the project declares, over services nothing declares (_onlineDeviceService, _networkModuleService,
// _networkModuleTaskRequestsService, _auditTrailService, _processPendingActionService, _quickActions).
// Each has a twin in the built form, which asks through GenericDialogHandler and DevicesStrings:
// ResolveNetworkModuleId / SendNetworkModuleTaskRequest -> FetchNetworkModuleId / EnqueueNetworkModuleTask
// (.GridDataAndModuleTasks); the ShowSend*Popup requests -> .NetworkModuleRequests, .SetupRefreshAndDiagnostics,
// .RebootAndSoftwareUpdate; ShowClearLocksDialog -> ClearLocks (.LockRequests);
// UpdateOverflowButtonBarIsEnabled -> RefreshOverflowButtonBarIsEnabled (.OnlineDevicesContextMenu).
namespace dalbeNia.wpf.IxneZo.Devices;

public partial class DevicesPageViewModel : PremisesFilterPage
{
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
            Guid networkModuleId = await FetchNetworkModuleId(onlineDeviceId);
            var onlineDevice = _onlineDeviceService.TryGet(networkModuleId);

            await SendNetworkModuleTaskRequest(networkModuleId,
                onlineDevice?.Name ?? networkModuleId.ToString(),
                OnlineDeviceStrings.ConnectionTestRequestSent,
                NetworkModuleTaskType.Test);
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
            Guid networkModuleId = await FetchNetworkModuleId(onlineDeviceId);
            var onlineDevice = _onlineDeviceService.TryGet(networkModuleId);

            await SendNetworkModuleTaskRequest(networkModuleId,
                onlineDevice?.Name ?? networkModuleId.ToString(),
                OnlineDeviceStrings.DeviceSetupRefreshRequestSent,
                NetworkModuleTaskType.Setup);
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
            Guid networkModuleId = await FetchNetworkModuleId(onlineDeviceId);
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
            Guid networkModuleId = await FetchNetworkModuleId(onlineDeviceId);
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
            Guid networkModuleId = await FetchNetworkModuleId(onlineDeviceId);
            var onlineDevice = _onlineDeviceService.TryGet(networkModuleId);

            await SendNetworkModuleTaskRequest(networkModuleId,
                onlineDevice?.Name ?? networkModuleId.ToString(),
                OnlineDeviceStrings.SoftwareUpdateRequestSent,
                NetworkModuleTaskType.Update);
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
            Guid networkModuleId = await FetchNetworkModuleId(onlineDeviceId);
            var onlineDevice = _onlineDeviceService.TryGet(networkModuleId);

            await SendNetworkModuleTaskRequest(networkModuleId,
                onlineDevice?.Name ?? networkModuleId.ToString(),
                OnlineDeviceStrings.DiagnosticsRequestSent,
                NetworkModuleTaskType.DiagnosticsLogs);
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

    // From DevicesPageViewModel.OnlineDeviceDetails.cs: menu handlers over the pop-up requests.
    private async Task ShowClearLocksDialog()
    {
        // Passes the lock selection as it stands when the dialog is opened.
        await ShowClearLocksDialog(SelectedLockIds);
    }

    private async Task ShowSendAuditTrailsRequestForOnlineDevicePopup()
    {
        await ShowSendAuditTrailsRequestForOnlineDevicePopup(SelectedOnlineDeviceIds);
    }
}
