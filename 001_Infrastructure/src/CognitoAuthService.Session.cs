/*
 * Handles the session side of Cognito sign-in: starting software-token association, refreshing the
 * access token and resending sign-up confirmation codes. RefreshSessionAsync checks the
 * environment, runs RespondToChallengeAsync through ImmediateRetry, and on failure asks a
 * messenger recipient for a re-login result. The shared sessionStore holds the access token in
 * Title, along with user name, environment, organization, session id and endpoint. Each method
 * reads or writes that store.
 */
using Amazon.CognitoIdentityProvider;
using Amazon.CognitoIdentityProvider.Model;
using CommunityToolkit.Mvvm.Messaging;
using JaldaTra.Application.CustomerSystem;
using JaldaTra.Domain.Identity;
using JaldaTra.Shared;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

internal partial class CognitoAuthService : ICognitoAuthService
{
	public async Task<InitiateSoftwareTokenAssociationResponse> InitiateSoftwareTokenAssociationAsync()
	{
		// The current access token from Title identifies the user, and only the secret code from
		// Cognito's reply is passed back.
		AssociateSoftwareTokenResponse response = await cognitoClient.AssociateSoftwareTokenAsync(new AssociateSoftwareTokenRequest
		{
			AccessToken = sessionStore.Title
		});
		return new InitiateSoftwareTokenAssociationResponse(response.SecretCode);
	}

	private async Task<AuthenticationResponse> RespondToChallengeAsync()
	{
		Dictionary<string, string> authParameters = new Dictionary<string, string>
		{
			{
				EnabledGate.DecodeString("", 7, "0MV8GM009SQJHZ08WTP9IGXB8FSZU43YY10C00MPM9DCDCSNVFN2J"),
				sessionStore.UserName
			}
		};
		InitiateAuthRequest request = new InitiateAuthRequest
		{
			ClientId = CognitoSettings.GetClientId(sessionStore.Environment, false),
			AuthParameters = authParameters,
			AuthFlow = AuthFlowType.REFRESH_TOKEN_AUTH
		};
		InitiateAuthResponse response = await cognitoClient.InitiateAuthAsync(request);
		// The new token and expiry are stored before the MFA check, so both result paths leave the
		// session updated.
		sessionStore.Title = response.AuthenticationResult.AccessToken;
		sessionStore.ExpiresAt = GetExpiration(response.AuthenticationResult.ExpiresIn);
		if (IsMfaSetupRequired())
		{
			return AuthenticationResponse.MfaSetupRequired(response.AuthenticationResult.AccessToken, response.AuthenticationResult.RefreshToken, AuthResult.RequiresSettingUpMfa);
		}
		return AuthenticationResponse.Success(response.AuthenticationResult.AccessToken, sessionStore.UserName, AuthResult.Ok);
	}

	public async Task RefreshSessionAsync()
	{
		if (!await accessPolicy.ValidateCognitoEnvironment(sessionStore.Environment))
		{
			return;
		}
		AuthenticationResponse authResponse = await ImmediateRetry(RespondToChallengeAsync);
		if (authResponse.IsSuccessful)
		{
			sessionStore.Title = authResponse.AccessToken;
		}
		else
		{
			// On failure, a SessionReLoginRequest is sent through the messenger and the
			// recipient's reply decides what happens next.
			SessionReLoginResponse reLogin = await messenger.Send<SessionReLoginRequest>();
			switch (reLogin.LoginResult)
			{
			// Cancel and any unlisted result return without changing the store or the endpoint.
			case SessionExpiredReLoginResult.Cancel:
				return;
			default:
				return;
			case SessionExpiredReLoginResult.Login:
				// For Login, the returned message becomes the access token and execution falls
				// through to the endpoint lookup.
				sessionStore.Title = reLogin.Message;
				break;
			case SessionExpiredReLoginResult.Logout:
				// Logout clears the token, user name and endpoint and skips the lookup.
				sessionStore.Title = string.Empty;
				sessionStore.UserName = string.Empty;
				sessionStore.Endpoint = string.Empty;
				return;
			}
		}
		// The endpoint is refreshed only when both a session id and an organization are set.
		if (sessionStore.SessionId != Guid.Empty && sessionStore.Organization != string.Empty)
		{
			sessionStore.Endpoint = await GrabBearerFromApiAsync(sessionStore.Organization, sessionStore.SessionId);
		}
	}

	public async Task ResendConfirmationCodeAsync(CognitoEnvironment environment, string username)
	{
		ResendConfirmationCodeRequest request = new ResendConfirmationCodeRequest
		{
			ClientId = CognitoSettings.GetClientId(environment, false),
			Username = username
		};
		await cognitoClient.ResendConfirmationCodeAsync(request);
	}
}
