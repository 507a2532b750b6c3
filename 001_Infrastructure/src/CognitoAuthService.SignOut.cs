/*
 * Handles sign-out and the mapping of sign-in results for the Cognito authentication service.
 * Sign-in responses pass through MapAuthResponse, which either returns an MFA challenge or saves
 * the access token, refresh token and expiry into the session store. SignOutAsync later revokes
 * the token saved there. GetEnvironmentOptions lists the selectable Cognito environments with
 * their display names.
 */
using Amazon.CognitoIdentityProvider;
using Amazon.CognitoIdentityProvider.Model;
using Amazon.Extensions.CognitoAuthentication;
using JaldaTra.Application.CustomerSystem;
using JaldaTra.Domain.Identity;

internal partial class CognitoAuthService : ICognitoAuthService
{
    /// <summary>
    /// Revokes the token held by the current session.
    /// </summary>
    private async Task<AuthenticationResponse> SignOutAsync()
    {
        // The token revoked is whatever sessionStore.UserName holds, which MapAuthResponse sets to
        // the refresh token when a sign-in completes.
        await this.cognitoClient.RevokeTokenAsync(new RevokeTokenRequest
        {
            ClientId = CognitoSettings.GetClientId(this.sessionStore.Environment, false),
            Token = this.sessionStore.UserName
        });

        return AuthenticationResponse.Success(AuthResult.Ok);
    }

    /// <summary>
    /// Builds a new list on each call, holding the four environments in a fixed order, each paired
    /// with its display name from CognitoSettings.
    /// </summary>
    internal static List<EnvironmentOption> GetEnvironmentOptions()
    {
        return
        [
            new EnvironmentOption(CognitoEnvironment.SapDev, CognitoSettings.GetDisplayName(CognitoEnvironment.SapDev)),
            new EnvironmentOption(CognitoEnvironment.SapTest, CognitoSettings.GetDisplayName(CognitoEnvironment.SapTest)),
            new EnvironmentOption(CognitoEnvironment.SapStaging, CognitoSettings.GetDisplayName(CognitoEnvironment.SapStaging)),
            new EnvironmentOption(CognitoEnvironment.Production, CognitoSettings.GetDisplayName(CognitoEnvironment.Production))
        ];
    }

    private AuthenticationResponse MapAuthResponse(
        AuthFlowResponse response,
        string username)
    {
        // SMS and authenticator-app MFA challenges return before any tokens are stored. The
        // challenge keeps the session ID and the code delivery destination, or an empty string
        // when no destination is given.
        if (response.ChallengeName == ChallengeNameType.SMS_MFA ||
            response.ChallengeName == ChallengeNameType.SOFTWARE_TOKEN_MFA)
        {
            mfaEnabled = true;
            return AuthenticationResponse.ChallengeRequired(
                AuthResult.RequiresRespondingToChallenge,
                new MfaChallenge(
                    response.ChallengeName == ChallengeNameType.SMS_MFA ? ChallengeName.SmsMfa :
                    ChallengeName.SoftwareTokenMfa,
                    parameters: new ChallengeParameters(response.ChallengeParameters!.TryGetValue("CODE_DELIVERY_DESTINATION", out var val) ? val : string.Empty, username)
                    , sessionId: response.SessionID
                )
            );
        }

        // On a completed sign-in, Title receives the access token, UserName the refresh token and
        // ExpiresAt the expiry derived from ExpiresIn.
        mfaEnabled = false;
        this.sessionStore.Title = response.AuthenticationResult.AccessToken;
        this.sessionStore.UserName = response.AuthenticationResult.RefreshToken;
        this.sessionStore.ExpiresAt = GetExpiration(response.AuthenticationResult.ExpiresIn);

        // The tokens are already stored at this point, so both the MFA-setup result and the
        // success result leave the session store populated.
        if (this.RequiresMfaSetup())
        {
            return AuthenticationResponse.MfaSetupRequired(
                response.AuthenticationResult.AccessToken!,
                response.AuthenticationResult.RefreshToken!,
                AuthResult.RequiresSettingUpMfa);
        }

        return AuthenticationResponse.Success(
            response.AuthenticationResult.AccessToken!,
            response.AuthenticationResult.RefreshToken!,
            AuthResult.Ok);
    }
}
