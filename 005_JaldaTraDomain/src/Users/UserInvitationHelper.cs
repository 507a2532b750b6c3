using JaldaTra.Shared.Users;

namespace JaldaTra.Domain.Users;

/// <summary>
/// Provides helper methods for working with user invitation states.
/// </summary>
/// <remarks>UserInvitationHelper contains static methods to determine if a user is considered invited
/// based on their current state value. All methods in this class is intended for use in user access and invitation management workflows.</remarks>
public static class UserInvitationHelper
{
    /// <summary>
    /// Determines whether the specified user state represents an invitation status.
    /// </summary>
    /// <remarks>The only state considered as an invitation is 'Invited'.
    /// Any other state is not considered an invitation.</remarks>
    /// <param name="state">The state of the user to evaluate. Must be a valid UserState value.</param>
    /// <returns>true if the user state is Invited; otherwise, false.</returns>
    public static bool IsUserInvited(UserState state)
    {
        var retVal = false;
        // Only Invited returns true; every other listed state, and any
        // value without a case, keeps the false default.
        switch (state)
        {
            // Non-invitation states are listed only to do nothing, so a new UserState member stays
            // uninvited unless a case sets retVal.
            case UserState.Unknown:
                break;
            case UserState.Active:
                break;
            case UserState.Disabled:
                break;
            case UserState.Invited:
                retVal = true;               
                break;
            case UserState.Created:
                break;
        }
        return retVal;
    }
}
