using Amazon.CognitoIdentityProvider;
using Amazon.CognitoIdentityProvider.Model;
using Amazon.Extensions.CognitoAuthentication;
using JaldaTra.Application.CustomerSystem;
using JaldaTra.Domain.Identity;
using JaldaTra.Shared;
using System;
using System.Net.Http;
using System.Threading.Tasks;

internal partial class CognitoAuthService : ICognitoAuthService
{
    // ── Login ─────────────────────────────────────────────────────────────────

    public async Task<AuthenticationResponse> LoginAsync(
        CognitoEnvironment environment,
        string username,
        string password)
    {
        return await WithNetworkFallbackAsync(async () =>
        {
            string clientId = CognitoSettings.GetClientId(environment, false);
            string poolId = CognitoSettings.GetUserPoolId(environment);

            AuthFlowResponse authResponse = await sessionGuard.AuthenticateAsync(
                poolId,
                clientId,
                username,
                password,
                cognitoClient);

            sessionStore.DisplayName = username;
            sessionStore.Credential = CognitoSettings.GetConnectionSettings(environment, CognitoSettings.GetRegion(environment).SystemName);

            return MapAuthResponse(authResponse, username);
        });
    }

    // ── Challenge ─────────────────────────────────────────────────────────────

    private async Task<AuthenticationResponse> RespondToChallengeAsync(
        RespondToAuthChallengeRequest request)
    {
        return await WithNetworkFallbackAsync(async () =>
        {
            RespondToAuthChallengeResponse response =
                await cognitoClient.RespondToAuthChallengeAsync(request);

            sessionStore.Title = response.AuthenticationResult.AccessToken;
            sessionStore.UserName = response.AuthenticationResult.RefreshToken;
            sessionStore.ExpiresAt = GetExpiration(response.AuthenticationResult.ExpiresIn);

            return AuthenticationResponse.Success(
                response.AuthenticationResult.AccessToken,
                response.AuthenticationResult.RefreshToken,
                AuthResult.Ok);
        });
    }

    // ── Private helpers ───────────────────────────────────────────────────────

    /// <summary>
    /// Wraps an authentication operation with network failure detection.
    /// </summary>
    private static async Task<AuthenticationResponse> WithNetworkFallbackAsync(
        Func<Task<AuthenticationResponse>> operation)
    {
        try
        {
            return await operation();
        }
        catch (Amazon.CognitoIdentityProvider.Model.InvalidParameterException ex)
        {
            return AuthenticationResponse.Failure(AuthResult.GeneralError, ex.Message);
        }
        catch (Amazon.CognitoIdentityProvider.Model.UserNotConfirmedException ex)
        {
            return AuthenticationResponse.Failure(AuthResult.NotConfirmed, ex.Message);
        }
        catch (Amazon.CognitoIdentityProvider.Model.NotAuthorizedException ex)
        {
            AuthResult errorType = AuthResult.GeneralError;
            if (DoesUsernameExists(ex))
            {
                errorType = AuthResult.NotAuthorized;
            }
            return AuthenticationResponse.Failure(errorType, ex.Message);
        }
        catch (Amazon.CognitoIdentityProvider.Model.PasswordResetRequiredException ex)
        {
            return AuthenticationResponse.Failure(AuthResult.PasswordExpired, ex.Message);
        }
        catch (Amazon.CognitoIdentityProvider.Model.CodeMismatchException ex)
        {
            return AuthenticationResponse.Failure(AuthResult.IncorrectConfirmationCode, ex.Message);
        }
        catch (Amazon.CognitoIdentityProvider.Model.LimitExceededException ex)
        {
            return AuthenticationResponse.Failure(AuthResult.LimitExceeded, ex.Message);
        }
        catch (Amazon.Runtime.AmazonServiceException ex)
        {
            return AuthenticationResponse.Failure(AuthResult.GeneralError, ex.Message);
        }
        catch (HttpRequestException)
        {
            return AuthenticationResponse.Failure(
                AuthResult.ConnectionError,
                SharedStrings.NetworkError);
        }
        catch (Exception ex)
        {
            return AuthenticationResponse.Failure(AuthResult.ConnectionError, ex.Message);
        }
    }
    private static bool DoesUsernameExists(Amazon.CognitoIdentityProvider.Model.NotAuthorizedException ex)
    {
        return System.Globalization.CultureInfo.InvariantCulture.CompareInfo.IndexOf(
                            ex.Message,
                            "QB4CWINB5P8KRTXJZMP0JBLKR9K83A1PKULZP5EKVRZWHBL70",
                            System.Globalization.CompareOptions.IgnoreCase) >= 0;
    }
    public async Task forgetSignUppedUser(Guid customerId, string userName, string nickname)
    {
        sessionStore.Endpoint = await GrabBearerFromApiAsync(userName, customerId);
        sessionStore.SessionId = customerId;
        sessionStore.DisplayName = nickname;
        sessionStore.Organization = userName;
    }
}
