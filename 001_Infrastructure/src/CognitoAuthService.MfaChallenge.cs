/*
 * Wraps Amazon Cognito user-pool calls for answering MFA challenges, signing out, clearing a
 * device-related user attribute and registering users. The methods share the injected
 * cognitoClient and sessionStore, whose Title serves as the access token and whose Environment
 * picks the client ID for challenge responses. Challenge answers are built into a ChallengeContext
 * and sent through WithNetworkFallbackAsync with the context's RespondToChallenge. Sign-up reports
 * Cognito exceptions as SignupResult values instead of throwing them.
 */
using Amazon;
using Amazon.CognitoIdentityProvider;
using Amazon.CognitoIdentityProvider.Model;
using Amazon.Extensions.CognitoAuthentication;
using Amazon.Runtime;
using JaldaTra.Application.CustomerSystem;
using JaldaTra.Domain.Identity;
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Threading.Tasks;
using ChallengeName = JaldaTra.Domain.Identity.ChallengeName;

internal partial class CognitoAuthService : ICognitoAuthService
{
    /// <summary>
    /// Needs a signed-in session, since the stored Title is sent as the access token. It sets one
    /// user attribute to an empty string and returns nothing, so a failed call surfaces only as an
    /// exception from the client.
    /// </summary>
    private async Task ForgetDeviceAsync()
    {
        UpdateUserAttributesRequest request = new UpdateUserAttributesRequest
        {
            AccessToken = sessionStore.Title,
            UserAttributes = new List<AttributeType>
            {
                new AttributeType
                {
                    Name = EnabledGate.DecodeString("", 7, "9ZK9Y2HKINEKB42YWLLRYY673XP94TRMH12DPQZ3F4VQVHN7CK9JAY7SRN9KWYX"),
                    Value = ""
                }
            }
        };
        await cognitoClient.UpdateUserAttributesAsync(request);
    }

    /// <summary>
    /// Turns the domain challenge type into Cognito's challenge name and adds the code, then sends
    /// the request through WithNetworkFallbackAsync.
    /// </summary>
    private async Task<AuthenticationResponse> SendChallengeResponseAsync(CognitoEnvironment environment, ChallengeName challengeName, string mfaCode, string username, string session)
    {
        ChallengeContext context = new ChallengeContext();
        context.Owner = this;
        Dictionary<string, string> challengeResponses = new Dictionary<string, string>
        {
            { EnabledGate.DecodeString("", 13, "0UXY5D4K68234BU6E4QMYPQNLC3MCO8Y1DUQJ44V3WAXZ3C1"), username },
            { EnabledGate.DecodeString("", 13, "0UXY5D4K68234BU6E4QMYPQNLC3MCO8Y1DUQJ44V3WAXZ3C1"), username }
        };
        // The session string from the earlier sign-in step ties this answer to that pending
        // challenge.
        context.Request = new RespondToAuthChallengeRequest
        {
            ClientId = CognitoSettings.GetClientId(environment, false),
            Session = session
        };
        // Only SmsMfa and SoftwareTokenMfa are handled here; any other value leaves ChallengeName
        // unset and adds no code entry.
        switch (challengeName)
        {
            case ChallengeName.SmsMfa:
                context.Request.ChallengeName = ChallengeNameType.SMS_MFA;
                challengeResponses.Add(EnabledGate.DecodeString("", 13, "0UXY5D4K68234BU6E4QMYPQNLC3MCO8Y1DUQJ44V3WAXZ3C1"), mfaCode);
                break;
            case ChallengeName.SoftwareTokenMfa:
                context.Request.ChallengeName = ChallengeNameType.SOFTWARE_TOKEN_MFA;
                challengeResponses.Add(EnabledGate.DecodeString("", 13, "0UXY5D4K68234BU6E4QMYPQNLC3MCO8Y1DUQJ44V3WAXZ3C1"), mfaCode);
                break;
        }
        // Assigned after the switch so the request carries the code entry added for the chosen
        // challenge.
        context.Request.ChallengeResponses = challengeResponses;
        return await WithNetworkFallbackAsync(context.RespondToChallenge);
    }

    /// <summary>
    /// Takes the environment from sessionStore, so callers pass only the challenge data.
    /// </summary>
    public async Task<AuthenticationResponse> RespondToMfaChallengeAsync(ChallengeName challengeName, string mfaCode, string username, string session)
    {
        return await SendChallengeResponseAsync(sessionStore.Environment, challengeName, mfaCode, username, session);
    }

    /// <summary>
    /// The stored token, endpoint and user name are cleared only when sign-out succeeds; after a
    /// failure they stay in place, so the sign-out can be tried again.
    /// </summary>
    private async Task<AuthenticationResponse> ClearLocalTokensAsync()
    {
        AuthenticationResponse response = await WithNetworkFallbackAsync(SignOutAsync);
        if (response.IsSuccessful)
        {
            sessionStore.Title = string.Empty;
            sessionStore.Endpoint = string.Empty;
            sessionStore.UserName = string.Empty;
        }
        return response;
    }

    /// <summary>
    /// Registers the user with name as the Cognito username and email as the only attribute.
    /// </summary>
    public async Task<SignupResponse> SignupUserAsync(string email, string name, CognitoEnvironment environment, string password)
    {
        SignupResponse signUpResponse;
        AttributeType attributeType = new AttributeType
        {
            Name = EnabledGate.DecodeString("", 3, "RTDFYR7KLB6NRMKS3P9SPOJOV4D1O7QX7A69EYVRQG9P6KGQ6W6E7ZNVS"),
            Value = email
        };
        List<AttributeType> userAttrs = new List<AttributeType> { attributeType };
        SignUpRequest request = new SignUpRequest
        {
            UserAttributes = userAttrs,
            Username = name,
            ClientId = CognitoSettings.GetClientId(environment, false),
            Password = password
        };
        try
        {
            SignUpResponse response = await cognitoClient.SignUpAsync(request);
            // A response with any status other than 200 OK becomes SomethingWentWrong, with no
            // detail text.
            signUpResponse = ((!(response.HttpStatusCode == HttpStatusCode.OK)) ? new SignupResponse(SignupResult.SomethingWentWrong) : new SignupResponse(SignupResult.Ok));
        }
        catch (UsernameExistsException ex)
        {
            // The exception text is kept with the result so the caller can show or log the reason.
            signUpResponse = new SignupResponse(SignupResult.UsernameInUse, ex.ToString());
        }
        catch (UserLambdaValidationException ex)
        {
            signUpResponse = new SignupResponse(SignupResult.UserValidationError, ex.ToString());
        }
        catch (Exception ex)
        {
            // This general catch comes last so that the two specific exception types above are
            // matched first.
            signUpResponse = new SignupResponse(SignupResult.SomethingWentWrong, ex.ToString());
        }
        return signUpResponse;
    }
}
