/// <summary>
/// The outcome of UserService.DeleteUserAndGetAccountState, which removes a user: Pending when the server
/// removed the user, otherwise the reason the server gave (see UserService.MapDeleteUserException).
/// Written for UserService, which uses it but did not declare it.
/// </summary>
public enum AccountState
{
    Pending,
    Archived,
    Deleted,
    Active,
    Expired,
    Suspended,
    Locked,
    Revoked
}
