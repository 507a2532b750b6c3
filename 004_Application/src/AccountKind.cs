/// <summary>
/// The outcome of UserService.ResetUserMfaAndGetAccountKind, which resets a user's MFA: Standard when the reset
/// was made, Guest when the user holds no administrator role (nothing to reset), Service when the
/// server refused. Written for UserService, which uses it but did not declare it.
/// </summary>
public enum AccountKind
{
    Standard,
    Guest,
    Service
}
