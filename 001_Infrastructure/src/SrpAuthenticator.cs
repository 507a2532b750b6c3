/*
 * Starts an SRP sign-in against a Cognito user pool for one user and returns the library's first
 * auth-flow response.
 */
using System;
using System.Threading.Tasks;
using Amazon.CognitoIdentityProvider;
using Amazon.Extensions.CognitoAuthentication;

public class SrpAuthenticator : ICognitoAuthenticator
{
    [NonSerialized]
    internal string SessionState;
    public Task<AuthFlowResponse> AuthenticateAsync(string userPoolId, string clientId, string userId, string password, IAmazonCognitoIdentityProvider cognitoProvider)
    {
        // A new pool and user object are built on each call and are not stored in the instance.
        var userPool = new CognitoUserPool(userPoolId, clientId, cognitoProvider);
        var user = new CognitoUser(userId, clientId, userPool, cognitoProvider);
        return user.StartWithSrpAuthAsync(new InitiateSrpAuthRequest { Password = password });
    }
}
