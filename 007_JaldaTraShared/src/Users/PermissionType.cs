namespace JaldaTra.Shared.Users;

/// <summary>
/// Five user permission kinds numbered 0 to 4 with no gaps, followed by Unknown at 5.
/// </summary>
public enum PermissionType
{
    UserCanChangeMobileDevice       = 0,
    CanProgramRoleLocksMobile       = 1,
    CanShareAccess                  = 2,
    CanRemoveUserDeviceRegistration = 3,
    CanRemoveUserRegistration       = 4,

    Unknown = 5
}
