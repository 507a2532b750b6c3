/*
 * Wraps one CodeDeliveryDetails reference, which stays null until the setter assigns it, because
 * no constructor sets it.
 */
namespace JaldaTra.Domain.Identity;

public class ForgotPasswordResponseParam
{
    private CodeDeliveryDetails _codeDeliveryDetails;

    public CodeDeliveryDetails CodeDeliveryDetails
    {
        get
        {
            return _codeDeliveryDetails;
        }
        set
        {
            _codeDeliveryDetails = value;
        }
    }
}
