// Stand-in for the unserved AWSSDK.CognitoIdentityProvider package, written from its callers:
// the constant values that the code compares against.
using Amazon.Runtime;

namespace Amazon.CognitoIdentityProvider;

public sealed class ChallengeNameType(string value) : ConstantClass(value)
{
    public static readonly ChallengeNameType SMS_MFA = new("SMS_MFA");
    public static readonly ChallengeNameType SOFTWARE_TOKEN_MFA = new("SOFTWARE_TOKEN_MFA");
}

public sealed class AuthFlowType(string value) : ConstantClass(value)
{
    public static readonly AuthFlowType REFRESH_TOKEN_AUTH = new("REFRESH_TOKEN_AUTH");
    // Used by the CognitoAuthentication stand-in to hand the password to the service.
    public static readonly AuthFlowType USER_PASSWORD_AUTH = new("USER_PASSWORD_AUTH");
}

public sealed class DeliveryMediumType(string value) : ConstantClass(value)
{
    public static readonly DeliveryMediumType EMAIL = new("EMAIL");
    public static readonly DeliveryMediumType SMS = new("SMS");
}

public sealed class VerifySoftwareTokenResponseType(string value) : ConstantClass(value)
{
    public static readonly VerifySoftwareTokenResponseType SUCCESS = new("SUCCESS");
}
