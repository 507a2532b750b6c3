// Stub of the unserved Amazon.Extensions.CognitoAuthentication package, written from its callers in
// 001_Infrastructure. The SRP sign-in is not rebuilt: it hands the password to the provider's own
// check (USER_PASSWORD_AUTH), which answers with tokens or with an MFA challenge and its session.
using Amazon.CognitoIdentityProvider;
using Amazon.CognitoIdentityProvider.Model;

namespace Amazon.Extensions.CognitoAuthentication;

public class CognitoUser(string userID, string clientID, CognitoUserPool pool, IAmazonCognitoIdentityProvider provider)
{
    public string Username { get; } = userID;
    public string ClientID { get; } = clientID;
    internal CognitoUserPool UserPool { get; } = pool;

    public async Task<AuthFlowResponse> StartWithSrpAuthAsync(InitiateSrpAuthRequest srpRequest)
    {
        var response = await provider.InitiateAuthAsync(new InitiateAuthRequest
        {
            ClientId = ClientID,
            AuthFlow = AuthFlowType.USER_PASSWORD_AUTH,
            AuthParameters = new Dictionary<string, string>
            {
                ["USERNAME"] = Username,
                ["PASSWORD"] = srpRequest.Password
            }
        });

        return new AuthFlowResponse(response.Session, response.AuthenticationResult, response.ChallengeName, response.ChallengeParameters);
    }
}

public class InitiateSrpAuthRequest
{
    public string Password { get; set; }
}

public class AuthFlowResponse
{
    internal AuthFlowResponse(string sessionID, AuthenticationResultType authenticationResult, ChallengeNameType challengeName, IDictionary<string, string> challengeParameters)
    {
        SessionID = sessionID;
        AuthenticationResult = authenticationResult;
        ChallengeName = challengeName;
        ChallengeParameters = challengeParameters;
    }

    public string SessionID { get; }
    public AuthenticationResultType AuthenticationResult { get; }
    public ChallengeNameType ChallengeName { get; }
    public IDictionary<string, string> ChallengeParameters { get; }
}
