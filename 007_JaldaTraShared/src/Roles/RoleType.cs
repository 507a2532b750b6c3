namespace JaldaTra.Shared.Roles;

public enum RoleType
{
    Basic        = 0,
    Private      = 1,
    MainUser     = 2,
    SharedAccess = 3,
    Admin        = 4,

    Unknown = 5,

    // Roles that go on one kind of key only (the user's keys page).
    KeyFobRole = 6,
    K5KeyRole  = 7
}
