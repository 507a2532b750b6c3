namespace JaldaTra.Shared.Roles;

/// <summary>
/// Role sharing steps run from NotStarted to Completed, followed by Revoked, Error and Disabled.
/// Unknown is 10.
/// </summary>
public enum RoleShareStatus
{
    NotStarted    = 0,
    Started       = 1,
    UserCreated   = 2,
    RolesCreated  = 3,
    RolesAssigned = 4,
    UserInvited   = 5,
    Completed     = 6,
    Revoked       = 7,
    Error         = 8,
    Disabled      = 9,

    Unknown = 10
}
