/*
 * Wraps the Cognito identity provider client for sign-up confirmation, password reset, sign-in and
 * resending a verification code. Confirmation and password reset build their requests with the
 * client id that CognitoSettings.GetClientId returns for the given environment and false. The
 * methods share the cognitoClient, sessionStore and authConfig fields of the wider partial class.
 * Resending reads its access token from sessionStore.Title, so that value must already hold one.
 */
using System;
using System.Security;
using System.Threading.Tasks;
using Amazon.CognitoIdentityProvider.Model;
using JaldaTra.Application.CustomerSystem;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Identity;
using JaldaTra.Domain.Users;

internal partial class CognitoAuthService : ICognitoAuthService
{
    /// <summary>
    /// Only code-mismatch and invalid-parameter errors are rethrown as CognitoException with the
    /// original as the inner exception; any other exception passes through unchanged.
    /// </summary>
    public async Task ConfirmSignUpAsync(
        CognitoEnvironment environment,
        string confirmationCode,
        string username)
    {
        try
        {
            ConfirmSignUpRequest request = new()
            {
                ClientId = CognitoSettings.GetClientId(environment, false),
                ConfirmationCode = confirmationCode,
                Username = username
            };

            ConfirmSignUpResponse response = await cognitoClient.ConfirmSignUpAsync(request);
            // A reply that raises no exception but has a non-OK status is still treated as a
            // failure.
            if (response.HttpStatusCode != System.Net.HttpStatusCode.OK)
            {
                throw new CognitoException($"ConfirmSignUpAsync failed. Http Status: {response.HttpStatusCode}");
            }
        }
        catch (CodeMismatchException ex)
        {
            throw new CognitoException("ConfirmSignUpAsync failed.", ex);
        }
        catch (InvalidParameterException ex)
        {
            throw new CognitoException("ConfirmSignUpAsync failed.", ex);
        }
    }

    public async Task<ForgotPasswordResponseParam> ForgotPasswordAsync(
        CognitoEnvironment environment,
        string username)
    {
        var response = await cognitoClient.ForgotPasswordAsync(new ForgotPasswordRequest()
        {
            ClientId = CognitoSettings.GetClientId(environment, false),
            Username = username
        });

        // Copies attribute name, delivery medium and destination from the SDK's delivery details
        // into the domain CodeDeliveryDetails.
        var codeDeliveryDetails = new CodeDeliveryDetails(
            response.CodeDeliveryDetails.AttributeName,
            response.CodeDeliveryDetails.DeliveryMedium,
            response.CodeDeliveryDetails.Destination);

        ForgotPasswordResponseParam forgotPasswordResponseParam = new()
        {
            CodeDeliveryDetails = codeDeliveryDetails
        };

        return forgotPasswordResponseParam;
    }

    public async Task<AuthenticationResponse> SignInAsync(
        CognitoEnvironment environment,
        string username,
        SecureString password)
    {
        // The authentication call is passed as a delegate for WithNetworkFallbackAsync to run, and
        // its result is returned as is.
        var authenticationResponse = await WithNetworkFallbackAsync(async () => await GetAuthenticationResponse(environment, username, password));

        return authenticationResponse;
    }

    public async Task ResendVerificationCodeAsync()
    {
        await cognitoClient.GetUserAttributeVerificationCodeAsync(new GetUserAttributeVerificationCodeRequest()
        {
            AccessToken = sessionStore.Title,
            AttributeName = "email"
        });
    }

    private async Task<string> GrabBearerFromApiAsync(string token, Guid applicationId)
    {
        // The token goes into sessionStore.Organization and Endpoint is cleared before the request
        // to the primary endpoint.
        sessionStore.Organization = token;
        sessionStore.Endpoint = string.Empty;
        SydetoAuthenticationTokenResponse? result = await UsersProvider.RequestAuthenticationToken(authConfig.GetPrimaryEndpoint(), applicationId);

        // A null result or null AuthorizationToken yields an empty string, never null.
        return result?.AuthorizationToken ?? string.Empty;
    }
}
