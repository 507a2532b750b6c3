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
            string clientId = CognitoSettings.a(environment, false);
            string poolId = CognitoSettings.f(environment);

            AuthFlowResponse authResponse = await sessionGuard.cb(
                poolId,
                clientId,
                username,
                secureStringHelper.tg(password),
                cognitoClient);

            sessionStore.c(username);
            sessionStore.b(CognitoSettings.g(environment));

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

            sessionStore.f(response.AuthenticationResult.AccessToken);
            sessionStore.d(response.AuthenticationResult.RefreshToken);
            sessionStore.a(a(response.AuthenticationResult.ExpiresIn));

            return AuthenticationResponse.Success(
                response.AuthenticationResult.AccessToken,
                response.AuthenticationResult.RefreshToken,
                AuthResult.Success);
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
            return AuthenticationResponse.Failure(AuthResult.Error, ex.Message);
        }
        catch (Amazon.CognitoIdentityProvider.Model.UserNotConfirmedException ex)
        {
            return AuthenticationResponse.Failure(AuthResult.StateUnConfirmed, ex.Message);
        }
        catch (Amazon.CognitoIdentityProvider.Model.NotAuthorizedException ex)
        {
            AuthResult errorType = AuthResult.Error;
            if (DoesUsernameExists(ex))
            {
                errorType = AuthResult.Unauthorized;
            }
            return AuthenticationResponse.Failure(errorType, ex.Message);
        }
        catch (Amazon.CognitoIdentityProvider.Model.PasswordResetRequiredException ex)
        {
            return AuthenticationResponse.Failure(AuthResult.PasswordResetRequired, ex.Message);
        }
        catch (Amazon.CognitoIdentityProvider.Model.CodeMismatchException ex)
        {
            return AuthenticationResponse.Failure(AuthResult.InvalidCode, ex.Message);
        }
        catch (Amazon.CognitoIdentityProvider.Model.LimitExceededException ex)
        {
            return AuthenticationResponse.Failure(AuthResult.TooManyRequests, ex.Message);
        }
        catch (Amazon.Runtime.AmazonServiceException ex)
        {
            return AuthenticationResponse.Failure(AuthResult.ServiceError, ex.Message);
        }
        catch (HttpRequestException)
        {
            return AuthenticationResponse.Failure(
                AuthResult.NetworkError,
                SharedStrings.NetworkError);
        }
        catch (Exception ex)
        {
            return AuthenticationResponse.Failure(AuthResult.NetworkError, ex.Message);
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
        sessionStore.e(await ResolveUserAsync(customerId, userName));
        sessionStore.l9(customerId);
        sessionStore.mb(nickname);
        sessionStore.a(userName);
    }
}
