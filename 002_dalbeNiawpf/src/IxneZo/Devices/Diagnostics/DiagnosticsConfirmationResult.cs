/*
 * Immutable record reporting a diagnostics state, device type and name; TimeLeft may be null when
 * no remaining time is given.
 */
using System;
using JaldaTra.Shared.NetworkModules;
using JaldaTra.Shared.OnlineDevices;

namespace dalbeNia.wpf.IxneZo.Devices.Diagnostics;

public record DiagnosticsConfirmationResult(
    DiagnosticsState State, 
    OnlineDeviceType DeviceType, 
    string DeviceName,
    TimeSpan? TimeLeft);
