namespace JaldaTra.Shared.Locks;

/// <summary>
/// Five relay control modes numbered 0 to 4, with Unknown at 5.
/// </summary>
public enum RelayControlMode
{
    LatchMode  = 0,
    PulseMode  = 1,
    KeyHold    = 2,
    RollerDoor = 3,
    Dipp       = 4,

    Unknown = 5
}
