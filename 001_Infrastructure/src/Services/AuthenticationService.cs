/*
 * Forwards sign-in, challenge verification, password recovery and logout to the user repository.
 * Sign-in returns the challenge name and session. The caller passes these back with the code to
 * VerifyChallengeAsync to obtain tokens. The password and logout calls return the repository's
 * Result unchanged.
 */
using System.Threading.Tasks;
using Amazon.CognitoIdentityProvider.Model;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Users.Login;
using JaldaTra.Domain.Users.PasswordRecovery;
using JaldaTra.Domain.Users.SignOut;

namespace JaldaTra.Infrastructure.Services;

public class AuthenticationService : IAuthenticationService
{
    private readonly IUserRepository userRepository;

    public AuthenticationService(IUserRepository userRepository)
    {
        this.userRepository = userRepository;
    }

    public async Task<MfaChallengeResult> SignInAsync(string email, string password)
    {
        var result = await userRepository.SignInAsync(email, password);

        return new MfaChallengeResult
        {
            ChallengeName = result.ChallengeName.Value,
            Session = result.Session
        };
    }

    public async Task<AuthenticationResult> VerifyChallengeAsync(string email, string session, string code)
    {
        var result = await userRepository.VerifyChallengeAsync(email, session, code);

        // The repository's tokens are copied into this layer's own AuthenticationResult type.
        return new AuthenticationResult(result.AccessToken, result.RefreshToken, result.IdToken, result.ExpiresIn);
    }

    public async Task<Result> ForgotPasswordAsync(string email)
    {
        var result = await userRepository.ForgotPasswordAsync(email);
        return result;
    }

    public async Task<Result> ConfirmForgotPasswordAsync(string email, string code, string newPassword)
    {
        var result = await userRepository.ConfirmForgotPasswordAsync(email, code, newPassword);

        return result;
    }

    public async Task<Result> LogoutAsync() => await userRepository.LogoutAsync();
}
