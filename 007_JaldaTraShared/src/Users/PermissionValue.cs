namespace JaldaTra.Shared.Users;

/// <summary>
/// The default value zero is Unspecified, followed by Allow and Deny. Unknown is 3.
/// </summary>
public enum PermissionValue
{
    Unspecified = 0,
    Allow       = 1,
    Deny        = 2,

    Unknown = 3
}
