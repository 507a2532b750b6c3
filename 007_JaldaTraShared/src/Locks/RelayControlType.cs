namespace JaldaTra.Shared.Locks;

/// <summary>
/// Relay control Off or On, with Unknown at 2.
/// </summary>
public enum RelayControlType
{
    Off = 0,
    On  = 1,

    Unknown = 2
}
