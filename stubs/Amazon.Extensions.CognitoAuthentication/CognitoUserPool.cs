// Stub of the unserved Amazon.Extensions.CognitoAuthentication package, written from its callers in
// 001_Infrastructure: a user pool is named by its id and app client id and reached through a provider.
using Amazon.CognitoIdentityProvider;

namespace Amazon.Extensions.CognitoAuthentication;

public class CognitoUserPool(string poolID, string clientID, IAmazonCognitoIdentityProvider provider)
{
    internal string PoolID { get; } = poolID;
    internal string ClientID { get; } = clientID;
    internal IAmazonCognitoIdentityProvider Provider { get; } = provider;
}
