namespace JaldaTra.Shared.NetworkModules;

/// <summary>
/// Diagnostics state with a pending step between Inactive and Active in each direction. Unknown is
/// 5.
/// </summary>
public enum DiagnosticsState
{
    NotApplicable       = 0,
    Inactive            = 1,
    PendingActivation   = 2,
    Active              = 3,
    PendingDeactivation = 4,

    Unknown = 5
}
