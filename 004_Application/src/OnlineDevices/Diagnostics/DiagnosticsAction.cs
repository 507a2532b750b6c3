/*
 * Activate is 0, so an unset value reads as Activate, not Unknown.
 */
namespace JaldaTra.Application.OnlineDevices.Diagnostics;

public enum DiagnosticsAction
{
    Activate,
    Deactivate,
    Unknown,
}
