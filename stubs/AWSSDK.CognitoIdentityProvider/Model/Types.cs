// Stand-in for the unserved AWSSDK.CognitoIdentityProvider package, written from its callers:
// the value types carried by the requests and responses.
namespace Amazon.CognitoIdentityProvider.Model;

public class AttributeType
{
    public string Name { get; set; }
    public string Value { get; set; }
}

public class AuthenticationResultType
{
    public string AccessToken { get; set; }
    public string RefreshToken { get; set; }
    public int? ExpiresIn { get; set; }
}

public class CodeDeliveryDetailsType
{
    public string AttributeName { get; set; }
    public DeliveryMediumType DeliveryMedium { get; set; }
    public string Destination { get; set; }
}

public class SMSMfaSettingsType
{
    public bool? Enabled { get; set; }
    public bool? PreferredMfa { get; set; }
}

public class SoftwareTokenMfaSettingsType
{
    public bool? Enabled { get; set; }
    public bool? PreferredMfa { get; set; }
}

public class EmailMfaSettingsType
{
    public bool? Enabled { get; set; }
    public bool? PreferredMfa { get; set; }
}
