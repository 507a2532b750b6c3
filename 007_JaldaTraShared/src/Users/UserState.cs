namespace JaldaTra.Shared.Users;

/// <summary>
/// User state from Created through Invited and Active to Disabled, with Unknown at 4.
/// </summary>
public enum UserState
{
    Created  = 0,
    Invited  = 1,
    Active   = 2,
    Disabled = 3,

    Unknown = 4
}
