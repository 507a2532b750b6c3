/*
 * Drives the diagnostics-logs menu item for a selected online device and opens a property dialog
 * for a single device. HandleDiagnostics maps the device to a visibility, an enabled state and a
 * header. For a device in active diagnostics with time remaining, it then starts a one-second
 * DispatcherTimer whose ticks count down a stored time span and rewrite the header. The timer and
 * the remaining time are fields shared by the start, stop and tick methods, and each
 * HandleDiagnostics call first stops any running timer. A double-click on a device row passes that
 * row's id to OpenOnlineDevicePropertiesWindow, which picks a network-module or online-module
 * window by product code and shows it modally.
 */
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
    private void HandleDiagnostics(OnlineDevice device)
    {
        // Stopping first keeps at most one countdown alive: StartDiagnosticsCountdownTimer
        // overwrites the field without stopping an earlier timer, so an old timer would otherwise
        // keep ticking against the shared time left.
        StopDiagnosticsCountdownTimer();

        var diagResult = DevicesDiagnosticsMappers.ToMenuItemState(device);
        // A null mapping leaves the menu item as it was, and since the timer was just stopped, no
        // countdown runs.
        if (diagResult is null)
        {
            return;
        }

        RequestDiagnosticsLogsMenuItem.Visibility =
            diagResult.IsVisible ? Visibility.Visible : Visibility.Collapsed;

        RequestDiagnosticsLogsMenuItem.IsEnabled = diagResult.IsEnabled;
        RequestDiagnosticsLogsMenuItem.Header = diagResult.Header;

        // Only a device whose diagnostics mode is active gets a live countdown; every other state
        // keeps the header set above.
        if (device.Diagnostics != DiagnosticsState.Active)
        {
            return;
        }

        var timeLeft = DevicesDiagnosticsMappers.GetTimeLeft(device);
        // A zero or negative remaining time starts no timer, so the header from the mapper stays.
        if (timeLeft > TimeSpan.Zero)
        {
            StartDiagnosticsCountdownTimer(timeLeft);
        }
    }

    private void StartDiagnosticsCountdownTimer(TimeSpan timeLeft)
    {
        _diagnosticsTimeLeft = timeLeft;

        // DispatcherTimer raises Tick on the UI thread, so the handler can update the menu item
        // directly; the first tick comes one second after Start.
        _diagnosticsCountdownTimer = new System.Windows.Threading.DispatcherTimer
        {
            Interval = TimeSpan.FromSeconds(1)
        };

        _diagnosticsCountdownTimer.Tick += OnDiagnosticsCountdownTick;
        _diagnosticsCountdownTimer.Start();
    }

    private void StopDiagnosticsCountdownTimer()
    {
        if (_diagnosticsCountdownTimer is null)
        {
            return;
        }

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

        // Each tick removes one second, so a countdown started at 90 seconds holds 89 seconds
        // after the first tick.
        _diagnosticsTimeLeft -= TimeSpan.FromSeconds(1);
        string? header = DevicesDiagnosticsMappers.FormatTimeLeftHeader(_diagnosticsTimeLeft);

        // A null header ends the countdown: the item shows the local time as two-digit hours and
        // minutes, such as 09:05, is disabled, and the timer is stopped.
        if (header is not null)
        {
            RequestDiagnosticsLogsMenuItem.Header = header;
            return;
        }

        var now = DateTime.Now;
        RequestDiagnosticsLogsMenuItem.Header = string.Format(DevicesStrings.EndDiagnosticsLogsRequestedAt,
            $"{now.Hour:D2}:{now.Minute:D2}");

        RequestDiagnosticsLogsMenuItem.IsEnabled = false;

        StopDiagnosticsCountdownTimer();
    }

    private Task OpenOnlineDevicePropertiesWindow(List<Guid> ids)
    {
        // Zero ids or several ids open nothing.
        if (ids.Count != 1)
        {
            return Task.CompletedTask;
        }

        if (OnlineDevices.Any())
        {
            var onlineDevice = OnlineDevices.First(x => x.Id == ids[0]);

            var productCode = onlineDevice.ProductCode;

            // N500 and N501 open the network module window; every other product code opens
            // the online module window.
            bool isNetworkModule = productCode switch
            {
                OnlineDeviceProductCode.N500 => true,
                OnlineDeviceProductCode.N501 => true,
                _ => false
            };

            if (!isNetworkModule)
            {
                var onlineModulePropertiesWindow = _windowLocator.ResolveWindow<OnlineModuleProperties>();

                var onlineModulePropertiesViewModel =
                    _viewModelLocator.Resolve<OnlineModulePropertiesViewModel>(onlineDevice);

                onlineModulePropertiesWindow.Owner = System.Windows.Application.Current.MainWindow;
                onlineModulePropertiesWindow.DataContext = onlineModulePropertiesViewModel;

                // Initialize runs after DataContext is set and before ShowDialog, which blocks
                // until the dialog closes; the task returned afterwards is already complete.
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
        // The clicked row's data context identifies the device; a click outside a device row opens
        // nothing.
        object? clicked = args.OriginalSource switch
        {
            FrameworkElement element => element.DataContext,
            FrameworkContentElement contentElement => contentElement.DataContext,
            _ => null
        };

        if (clicked is not OnlineDeviceGridItem onlineDevice)
        {
            return;
        }

        await OpenOnlineDevicePropertiesWindow(new List<Guid> { onlineDevice.Id });
    }
}
