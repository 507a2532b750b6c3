namespace JaldaTra.Shared.Locks;

/// <summary>
/// Relay input control Pulse or Switch, with Unknown at 2.
/// </summary>
public enum RelayInputControlMode
{
    Pulse  = 0,
    Switch = 1,

    Unknown = 2
}
