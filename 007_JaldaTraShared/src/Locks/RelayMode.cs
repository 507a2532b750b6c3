namespace JaldaTra.Shared.Locks;

/// <summary>
/// Relay modes Relay, Switch and Hold, with Unknown at 3.
/// </summary>
public enum RelayMode
{
    Relay  = 0,
    Switch = 1,
    Hold   = 2,

    Unknown = 3
}
