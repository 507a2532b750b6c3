/*
 * String error codes for user operations. Some values differ from their constant names:
 * ErrorUserHasActiveRoles is "USER_HAS_ROLES" and ErrorInvalidRights is
 * "INSUFFICIENT_USER_RIGHTS".
 */
namespace JaldaTra.Domain.Users;

public static class UsersConstants
{
    public const string ErrorUserHasActiveRoles = "USER_HAS_ROLES";

    public const string ErrorUserHasKeys = "USER_HAS_KEYS";

    public const string ErrorUserHasProgrammingKeys = "USER_HAS_PROGRAMMING_KEYS";

    public const string ErrorInvalidRights = "INSUFFICIENT_USER_RIGHTS";

    public const string ErrorUserNotFound = "USER_NOT_FOUND";

    public const string ErrorConflict = "CONFLICT";
}
