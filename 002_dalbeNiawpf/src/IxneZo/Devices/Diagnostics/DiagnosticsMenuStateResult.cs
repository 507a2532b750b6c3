using System;
using JaldaTra.Shared.NetworkModules;

namespace dalbeNia.wpf.IxneZo.Devices.Diagnostics;

/// <summary>
/// A device's diagnostics state for the menu: the time left while active, the request time
/// (short time text) while a request is pending.
/// </summary>
public record DiagnosticsMenuStateResult(
    DiagnosticsState State,
    TimeSpan? TimeLeft,
    string? RequestedAt);
