using JaldaTra.Application.Services.Definitions.Results;

using System;
using System.Threading.Tasks;

namespace JaldaTra.Application.Services.Definitions;


/// <summary>
/// For the security aspects ot the application.
/// </summary>
public interface IIdentityService
{
    /// <summary>
    /// Check if the current user has access to a premise.
    /// </summary>
    /// <param name="premiseId"></param>
    /// <returns></returns>
    bool HasCurrentUserAccess(in Guid premiseId);

    /// <summary>
    /// Attempt to sign in a user based on the provided email and password.
    /// </summary>
    /// <param name="email"></param>
    /// <param name="password"></param>
    /// <returns></returns>
    ValueTask<SignInAttemptResult> SignInAsync(string email, string password);

    /// <summary>
    /// Attempt to sign out the currently signed in user.
    /// </summary>
    /// <returns></returns>
    ValueTask<SignOutResult> SignOutAsync();
}
