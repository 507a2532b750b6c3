// Stand-in for the unserved AWSSDK.CognitoIdentityProvider package, written from its callers:
// the requests that the code sends, with the properties that it sets.
using Amazon.Runtime;

namespace Amazon.CognitoIdentityProvider.Model;

public class SignUpRequest : AmazonWebServiceRequest
{
    public string ClientId { get; set; }
    public string SecretHash { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
    public List<AttributeType> UserAttributes { get; set; } = [];
}

public class ConfirmSignUpRequest : AmazonWebServiceRequest
{
    public string ClientId { get; set; }
    public string Username { get; set; }
    public string ConfirmationCode { get; set; }
}

public class ResendConfirmationCodeRequest : AmazonWebServiceRequest
{
    public string ClientId { get; set; }
    public string SecretHash { get; set; }
    public string Username { get; set; }
}

public class ForgotPasswordRequest : AmazonWebServiceRequest
{
    public string ClientId { get; set; }
    public string SecretHash { get; set; }
    public string Username { get; set; }
}

public class InitiateAuthRequest : AmazonWebServiceRequest
{
    public string ClientId { get; set; }
    public AuthFlowType AuthFlow { get; set; }
    public Dictionary<string, string> AuthParameters { get; set; } = [];
}

public class RespondToAuthChallengeRequest : AmazonWebServiceRequest
{
    public string ClientId { get; set; }
    public string Session { get; set; }
    public ChallengeNameType ChallengeName { get; set; }
    public Dictionary<string, string> ChallengeResponses { get; set; } = [];
}

public class RevokeTokenRequest : AmazonWebServiceRequest
{
    public string ClientId { get; set; }
    public string Token { get; set; }
}

public class UpdateUserAttributesRequest : AmazonWebServiceRequest
{
    public string AccessToken { get; set; }
    public List<AttributeType> UserAttributes { get; set; } = [];
}

public class GetUserAttributeVerificationCodeRequest : AmazonWebServiceRequest
{
    public string AccessToken { get; set; }
    public string AttributeName { get; set; }
}

public class VerifyUserAttributeRequest : AmazonWebServiceRequest
{
    public string AccessToken { get; set; }
    public string AttributeName { get; set; }
    public string Code { get; set; }
}

public class AssociateSoftwareTokenRequest : AmazonWebServiceRequest
{
    public string AccessToken { get; set; }
}

public class VerifySoftwareTokenRequest : AmazonWebServiceRequest
{
    public string AccessToken { get; set; }
    public string UserCode { get; set; }
    public string FriendlyDeviceName { get; set; }
}

public class SetUserMFAPreferenceRequest : AmazonWebServiceRequest
{
    public string AccessToken { get; set; }
    public SMSMfaSettingsType SMSMfaSettings { get; set; }
    public SoftwareTokenMfaSettingsType SoftwareTokenMfaSettings { get; set; }
    public EmailMfaSettingsType EmailMfaSettings { get; set; }
}
