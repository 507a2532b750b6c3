using System.Net;
using Amazon.CognitoIdentityProvider.Model;
using JaldaTra.Domain.Identity;

/// <summary>
/// Maps Cognito responses to the domain's responses.
/// </summary>
internal static class CognitoResponseMappings
{
    public static SignupResponse MapToDomain(this SignUpResponse response)
        => new(response.HttpStatusCode == HttpStatusCode.OK ? SignupResult.Ok : SignupResult.SomethingWentWrong);

    public static InitiateSoftwareTokenAssociationResponse MapToDomain(this AssociateSoftwareTokenResponse response)
        => new(response.SecretCode);
}
