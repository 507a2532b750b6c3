// Stand-in for the unserved AWSSDK.CognitoIdentityProvider package, written from its callers:
// the responses that the code reads (HttpStatusCode comes from AWSSDK.Core's response base).
using Amazon.Runtime;

namespace Amazon.CognitoIdentityProvider.Model;

public class SignUpResponse : AmazonWebServiceResponse;

public class ConfirmSignUpResponse : AmazonWebServiceResponse;

public class ResendConfirmationCodeResponse : AmazonWebServiceResponse;

public class ForgotPasswordResponse : AmazonWebServiceResponse
{
    public CodeDeliveryDetailsType CodeDeliveryDetails { get; set; }
}

public class InitiateAuthResponse : AmazonWebServiceResponse
{
    public AuthenticationResultType AuthenticationResult { get; set; }
    public ChallengeNameType ChallengeName { get; set; }
    public Dictionary<string, string> ChallengeParameters { get; set; } = [];
    public string Session { get; set; }
}

public class RespondToAuthChallengeResponse : AmazonWebServiceResponse
{
    public AuthenticationResultType AuthenticationResult { get; set; }
}

public class RevokeTokenResponse : AmazonWebServiceResponse;

public class UpdateUserAttributesResponse : AmazonWebServiceResponse
{
    public List<CodeDeliveryDetailsType> CodeDeliveryDetailsList { get; set; } = [];
}

public class GetUserAttributeVerificationCodeResponse : AmazonWebServiceResponse;

public class VerifyUserAttributeResponse : AmazonWebServiceResponse;

public class AssociateSoftwareTokenResponse : AmazonWebServiceResponse
{
    public string SecretCode { get; set; }
}

public class VerifySoftwareTokenResponse : AmazonWebServiceResponse
{
    public VerifySoftwareTokenResponseType Status { get; set; }
}

public class SetUserMFAPreferenceResponse : AmazonWebServiceResponse;
