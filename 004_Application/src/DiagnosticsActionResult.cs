using System.Collections.Concurrent;
using JaldaTra.Application.OnlineDevices.Diagnostics;
using JaldaTra.Shared.OnlineDevices;

/// <summary>Diagnostics result.</summary>
/// <param name="IsError">Will be true, if something went wrong.</param>
/// <param name="Action">The done action.</param>
/// <param name="DeviceType">The type of the online device.</param>
/// <param name="DeviceName">The name of the online device.</param>
public record class DiagnosticsActionResult(bool IsError, DiagnosticsAction Action, OnlineDeviceType DeviceType, string DeviceName);
