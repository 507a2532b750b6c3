using PhoneNumbers;

namespace JaldaTra.Domain.Common.Validation;

public static class PhoneNumberValidation
{
    /// <summary>
    /// Accepts only '+'-prefixed numbers that libphonenumber judges valid.
    /// </summary>
    public static bool IsValidPhoneNumber(string phoneNumberToValidate)
    {
        // Prevent null or empty string
        if (string.IsNullOrWhiteSpace(phoneNumberToValidate))
        {
            return false;
        }

        // Phone numbers must start with a '+' character
        else if (phoneNumberToValidate[0] != '+')
        {
            return false;
        }

        PhoneNumberUtil phoneNumberUtil = PhoneNumberUtil.GetInstance();
        bool isPhoneVaild;
        
        // Unparseable input throws NumberParseException, which is reported as invalid instead of
        // propagating.
        try
        {
            // Parsing with null default region since using international prefix ('+')
            PhoneNumber phoneNumberParsed = phoneNumberUtil.Parse(phoneNumberToValidate, null);
            isPhoneVaild = phoneNumberUtil.IsValidNumber(phoneNumberParsed);
        }
        catch (NumberParseException)
        {
            isPhoneVaild = false;
        }
        return isPhoneVaild;
    }
}
