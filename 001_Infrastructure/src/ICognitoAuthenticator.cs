/*
 * Abstracts Cognito sign-in from user credentials, an app client id and secret, and a provider,
 * returning the auth flow response.
 */
using System.Threading.Tasks;
using Amazon.CognitoIdentityProvider;
using Amazon.Extensions.CognitoAuthentication;

public interface ICognitoAuthenticator
{
    Task<AuthFlowResponse> AuthenticateAsync(
        string username,
        string password,
        string clientId,
        string clientSecret,
        IAmazonCognitoIdentityProvider provider
    );
}
