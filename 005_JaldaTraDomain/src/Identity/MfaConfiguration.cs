/*
 * Groups the email, SMS and software-token settings into one read-only object, storing each
 * reference as the constructor receives it.
 */
namespace JaldaTra.Domain.Identity;

public class MfaConfiguration
{
    private readonly MfaEmailConfiguration _emailMfa;

    private readonly MfaSmsConfiguration _smsMfa;

    private readonly MfaSoftwareTokenConfiguration _softwareTokenMfa;

    public MfaEmailConfiguration EmailMfa => _emailMfa;

    public MfaSmsConfiguration SmsMfa => _smsMfa;

    public MfaSoftwareTokenConfiguration SoftwareTokenMfa => _softwareTokenMfa;

    /// <summary>
    /// The parameters come in the order email, software token, SMS, which differs from the field
    /// order, so positional callers must pass the SMS settings last.
    /// </summary>
    public MfaConfiguration(MfaEmailConfiguration emailMfa, MfaSoftwareTokenConfiguration softwareTokenMfa, MfaSmsConfiguration smsMfa)
    {
        _emailMfa = emailMfa;
        _smsMfa = smsMfa;
        _softwareTokenMfa = softwareTokenMfa;
    }
}
