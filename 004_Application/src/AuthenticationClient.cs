/*
 * Adapts sign-in requests to an injected Cognito auth service. Each method checks its inputs,
 * returns null (or false for SSO) when a required one is missing, and otherwise forwards the
 * values unchanged. The two MFA methods unpack the challenge's name, session id and user id. The
 * SSO check caches the tokens only when both the access and refresh tokens are present.
 */
using JaldaTra.Domain.Identity;
using System.Security;
using CognitoEnvironment = JaldaTra.Application.CustomerSystem.CognitoEnvironment;

internal sealed class AuthenticationClient(ICognitoAuthService cognitoAuthService) : IAuthenticationService
{
    public async Task<AuthenticationResponse?> AuthenticateWithMfaChallenge(CognitoEnvironment? environment, MfaChallenge challenge, string code)
    {
        if (environment is null || challenge is null || code is null) return null;

        // environment.Value cannot throw here, because a null environment has already returned
        // null above.
        return await cognitoAuthService.RespondToChallenge(environment.Value, challenge.ChallengeName, challenge.SessionId, challenge.Parameters.UserId, code);
    }

    public async Task<AuthenticationResponse?> AuthenticateWithMfaCode(MfaChallenge challenge, string code)
    {
        if (challenge is null || code is null) return null;

        return await cognitoAuthService.ConfirmSignIn(challenge.ChallengeName, challenge.SessionId, challenge.Parameters.UserId, code);
    }

    public bool IsSsoAuthenticationSuccessful(SsoAuthenticationResultsDto dto)
    {
        if(dto is not { AccessToken: not null}) return false;
        // Both tokens must be present before anything is cached, so a partial result leaves the
        // cache untouched.
        if (dto.RefreshToken is null) return false;
        

        cognitoAuthService.CacheAuthValue(dto.AccessToken, dto.RefreshToken, dto.ExpiresIn);
        
        return true;
    }

    public async Task<AuthenticationResponse?> AuthenticateWithPassword(CognitoEnvironment? environment, string username, SecureString password)
    {
        if (username is null || environment is null || password is null) return null;

        return await cognitoAuthService.SignInWithPassword(environment.Value, username, password);
    }

    public Task<AuthenticationResponse?> AuthenticateWithSecurePassword(SecureString password)
    {
        return cognitoAuthService.ChangeSecurePassword(password);
    }
}
