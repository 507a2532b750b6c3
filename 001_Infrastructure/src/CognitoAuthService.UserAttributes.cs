/*
 * Sends Cognito user-pool requests that all carry the access token read from sessionStore.Title.
 * They cover four tasks: checking a software-token MFA code, changing and then verifying the
 * "name" attribute, and setting MFA preferences. The two verify methods turn the Cognito
 * exceptions they catch into AuthenticationResponse failures, and any other exception reaches the
 * caller. The update call runs ForgetDeviceAsync first and returns the email destination of any
 * code Cognito delivered. A code sent after the update fits SendVerifyUserAttributeRequestAsync,
 * which checks the same "name" attribute.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Amazon.CognitoIdentityProvider.Model;
using JaldaTra.Domain.Identity;
using Amazon.CognitoIdentityProvider;

internal partial class CognitoAuthService : ICognitoAuthService
{
    public async Task<AuthenticationResponse> SendRespondToMfaChallengeRequestAsync(VerifySoftwareTokenParam param)
    {
        AuthenticationResponse response;
        try
        {
            Amazon.CognitoIdentityProvider.Model.VerifySoftwareTokenResponse verifySoftwareTokenResponse = await cognitoClient.VerifySoftwareTokenAsync(new VerifySoftwareTokenRequest
            {
                AccessToken = sessionStore.Title,
                UserCode = param.UserCode
            });

            // Any status other than SUCCESS becomes IncorrectConfirmationCode with an empty
            // message, so the caller cannot tell it apart from a wrong code.
            if (verifySoftwareTokenResponse.Status == VerifySoftwareTokenResponseType.SUCCESS)
            {
                response = AuthenticationResponse.Success(AuthResult.Ok);
            }
            else
            {
                response = AuthenticationResponse.Failure(AuthResult.IncorrectConfirmationCode, string.Empty);
            }
        }
        catch (InvalidParameterException ex)
        {
            // A malformed parameter maps to the same result as a wrong code. Only
            // LimitExceededException gets a result of its own.
            response = AuthenticationResponse.Failure(AuthResult.IncorrectConfirmationCode, ex.Message);
        }
        catch (EnableSoftwareTokenMFAException ex)
        {
            response = AuthenticationResponse.Failure(AuthResult.IncorrectConfirmationCode, ex.Message);
        }
        catch (LimitExceededException ex)
        {
            response = AuthenticationResponse.Failure(AuthResult.LimitExceeded, ex.Message);
        }

        return response;
    }

    public async Task<string> SendUpdateUserAttributesRequestAsync(string name)
    {
        string codeDeliveryDestination;

        // This is awaited before the update is built, so if it throws, no attribute change is
        // sent.
        await ForgetDeviceAsync();

        string attribute = "name";
        UpdateUserAttributesRequest request = new()
        {
            AccessToken = sessionStore.Title,
            UserAttributes = new List<AttributeType>()
            {
                new() { Name = attribute, Value = name }
            }
        };

        UpdateUserAttributesResponse response = await cognitoClient.UpdateUserAttributesAsync(request);

        // A null response and a response with no deliveries both give an empty string, so callers
        // cannot tell them apart.
        if (response is not null)
        {
            if (response.CodeDeliveryDetailsList.Count > 0)
            {
                // Only EMAIL deliveries count. For example, with [SMS "+1***", EMAIL "a***@x.com"]
                // the result is "a***@x.com", and a list holding only SMS entries gives "".
                codeDeliveryDestination = response.CodeDeliveryDetailsList.Where(item => item.DeliveryMedium == DeliveryMediumType.EMAIL)
                    .Select(item => item.Destination)
                    .FirstOrDefault()
                    ?? string.Empty;
            }
            else
            {
                codeDeliveryDestination = string.Empty;
            }

            return codeDeliveryDestination;
        }
        else
        {
            return string.Empty;
        }
    }

    public async Task<AuthenticationResponse> SendVerifyUserAttributeRequestAsync(string code)
    {
        AuthenticationResponse response;

        try
        {
            VerifyUserAttributeRequest verifyAttributeRequest = new()
            {
                AccessToken = sessionStore.Title,
                AttributeName = "name",
                Code = code
            };

            // Success is known only because no exception was thrown. The response body is not
            // read.
            await cognitoClient.VerifyUserAttributeAsync(verifyAttributeRequest);

            response = AuthenticationResponse.Success(AuthResult.Ok);
        }
        catch (CodeMismatchException exception)
        {
            response = AuthenticationResponse.Failure(AuthResult.IncorrectConfirmationCode, exception.Message);
        }
        catch (InvalidParameterException exception)
        {
            response = AuthenticationResponse.Failure(AuthResult.IncorrectConfirmationCode, exception.Message);
        }
        catch (LimitExceededException exception)
        {
            response = AuthenticationResponse.Failure(AuthResult.LimitExceeded, exception.Message);
        }

        return response;
    }

    public async Task SendSetUserMFAPreferenceRequestAsync(MfaConfiguration mfaConfig)
    {
        // All three MFA types go in one request, each copied from mfaConfig, so SoftwareTokenMfa,
        // EmailMfa and SmsMfa must all be set or reading them throws here.
        SetUserMFAPreferenceRequest request = new()
        {
            AccessToken = sessionStore.Title,
            SoftwareTokenMfaSettings = new SoftwareTokenMfaSettingsType
            {
                Enabled = mfaConfig.SoftwareTokenMfa.Enabled,
                PreferredMfa = mfaConfig.SoftwareTokenMfa.Preferred
            },
            EmailMfaSettings = new EmailMfaSettingsType
            {
                Enabled = mfaConfig.EmailMfa.Enabled,
                PreferredMfa = mfaConfig.EmailMfa.Preferred
            },
            SMSMfaSettings = new SMSMfaSettingsType
            {
                Enabled = mfaConfig.SmsMfa.Enabled,
                PreferredMfa = mfaConfig.SmsMfa.Preferred
            }
        };

        // The response is discarded. A failure reaches the caller only as an exception from the
        // client.
        _ = await cognitoClient.SetUserMFAPreferenceAsync(request);
    }
}
