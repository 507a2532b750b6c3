namespace JaldaTra.Shared.Locks;

/// <summary>
/// Relay state None, Active or Inactive, with Unknown at 3.
/// </summary>
public enum RelayState
{
    None     = 0,
    Active   = 1,
    Inactive = 2,

    Unknown = 3
}
