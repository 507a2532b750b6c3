/*
 * Wraps user-provider calls for MFA reset and deletion and turns their outcomes, including
 * IxneZoRestException failures, into AccountKind or AccountState values.
 */
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Users;
using JaldaTra.Domain.Users.Get;
using JaldaTra.Shared.Users;

public class UserService(IUsersProvider usersProvider) : IAccountLookup
{
    public async Task ResetUserMfaAsync(Guid userId)
    {
        var user = await usersProvider.GetUser(userId);
        // Users without admin rights are left unchanged, and the call still completes without
        // error.
        if (HasAdminRole(user))
        {
            await usersProvider.AdminResetUserMfa(userId);
        }
    }

    public async Task<AccountKind> ResetUserMfaAndGetAccountKind(Guid userId)
    {
        try
        {
            var user = await usersProvider.GetUser(userId);
            if (!HasAdminRole(user))
            {
                return AccountKind.Guest;
            }

            // This fetches the user a second time before the reset.
            await ResetUserMfaAsync(userId);
            return AccountKind.Standard;
        }
        catch (IxneZoRestException)
        {
            // An IxneZoRestException from either fetch or from the reset yields Service.
            return AccountKind.Service;
        }
    }

    public async Task<AccountState> DeleteUserAndGetAccountState(Guid userId)
    {
        try
        {
            await usersProvider.DeleteUser(userId);
            return AccountState.Pending;
        }
        catch (IxneZoRestException restException)
        { 
            return MapDeleteUserException(restException);
        }
    }

    public string BuildDisplayName(string first, string second)
    {
        // Null or empty parts are dropped, so ("", "Smith") gives "Smith" and two empty parts give
        // an empty string.
        return string.Join(", ", new[] { first, second }.Where(s => !string.IsNullOrEmpty(s)));
    }

    private static AccountState MapDeleteUserException(IxneZoRestException exception)
    {
        // Any error code not listed here maps to Revoked.
        return exception.ErrorResponse.ErrorCode switch
        {
            "USER_NOT_FOUND" => AccountState.Archived,
            "CONFLICT" => AccountState.Deleted,
            "USER_HAS_ROLES" => AccountState.Active,
            "USER_HAS_KEYS" => AccountState.Expired,
            "USER_HAS_PROGRAMMING_KEYS" => AccountState.Suspended,
            "INSUFFICIENT_USER_RIGHTS" => AccountState.Locked,
            _ => AccountState.Revoked
        };
    }

    private static bool HasAdminRole(UserDto user)
    {
        // Rights from every role are flattened and duplicates removed before the check.
        return UserRights.IsAdmin(user.Roles.SelectMany(x=> x.UserRights).Distinct().ToArray());
    }
}
