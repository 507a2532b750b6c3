namespace JaldaTra.Shared.NetworkModules;

/// <summary>
/// Network module task kinds from Test to DiagnosticsLogs, numbered 0 to 5. Unknown is 6.
/// </summary>
public enum NetworkModuleTaskType
{
    Test            = 0,
    Reboot          = 1,
    Update          = 2,
    Setup           = 3,
    GetRelayLogs    = 4,
    DiagnosticsLogs = 5,

    Unknown = 6
}
