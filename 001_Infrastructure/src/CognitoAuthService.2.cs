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
        await this.cognitoClient.RevokeTokenAsync(new RevokeTokenRequest
        {
            ClientId = CognitoSettings.GetClientId(this.sessionStore.Environment(), false),
            Token = this.sessionStore.UserName()
        });

        return AuthenticationResponse.Success(AuthResult.Success);
    }

    internal static List<EnvironmentOption> GetEnvironmentOptions()
    {
        return
        [
            new EnvironmentOption(CognitoEnvironment.Development, CognitoSettings.GetDisplayName(CognitoEnvironment.Development)),
            new EnvironmentOption(CognitoEnvironment.Test, CognitoSettings.GetDisplayName(CognitoEnvironment.Test)),
            new EnvironmentOption(CognitoEnvironment.Staging, CognitoSettings.GetDisplayName(CognitoEnvironment.Staging)),
            new EnvironmentOption(CognitoEnvironment.Production, CognitoSettings.GetDisplayName(CognitoEnvironment.Production))
        ];
    }

    private AuthenticationResponse MapAuthResponse(
        AuthFlowResponse response,
        string username)
    {
        if (response.ChallengeName == ChallengeNameType.SMS_MFA ||
            response.ChallengeName == ChallengeNameType.SOFTWARE_TOKEN_MFA)
        {
            return AuthenticationResponse.ChallengeRequired(
                AuthResult.MfaRequired,
                new MfaChallenge(
                    UsedChallengeAuthentication: response.ChallengeName == ChallengeNameType.SMS_MFA ? ChallengeName.Sms :
                    ChallengeName.TimeBasedOneTimePassword,
                    Parameters: new ChallengeParameters(response.ChallengeParameters!.TryGetValue("CODE_DELIVERY_DESTINATION", out var val) ? val : string.Empty, username)
                    , Session: response.SessionID
                )
            );
        }

        this.sessionStore.SetAccessToken(response.AuthenticationResult.AccessToken);
        this.sessionStore.SetRefreshToken(response.AuthenticationResult.RefreshToken);
        this.sessionStore.SetExpiry(this.ComputeExpiry(response.AuthenticationResult.ExpiresIn));

        if (this.RequiresMfaSetup())
        {
            return AuthenticationResponse.MfaSetupRequired(
                response.AuthenticationResult.AccessToken!,
                response.AuthenticationResult.RefreshToken!,
                AuthResult.MfaSetupRequired);
        }

        return AuthenticationResponse.Success(
            response.AuthenticationResult.AccessToken!,
            response.AuthenticationResult.RefreshToken!,
            AuthResult.Success);
    }
}
