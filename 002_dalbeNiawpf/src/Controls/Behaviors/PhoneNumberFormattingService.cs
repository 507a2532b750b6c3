using System.Linq;
using JaldaTra.Presentation;
using PhoneNumbers;

namespace dalbeNia.wpf.Controls.Behaviors
{
    /// <summary>
    /// Formats phone numbers as they are typed. A number with a leading '+' is grouped the way its
    /// country writes it; other input keeps its digits as typed.
    /// </summary>
    public class PhoneNumberFormattingService : IPhoneNumberFormattingService
    {
        private const string UnknownRegion = "ZZ";
        private readonly PhoneNumberUtil _phoneNumberUtil = PhoneNumberUtil.GetInstance();

        public string? DetectRegionFromPrefix(string digits)
        {
            string countryDigits = new string(digits.Where(char.IsDigit).ToArray());
            // Country calling codes have one to three digits, and none is a prefix of another.
            for (int length = 1; length <= 3 && length <= countryDigits.Length; length++)
            {
                string region = _phoneNumberUtil.GetRegionCodeForCountryCode(int.Parse(countryDigits[..length]));
                if (region != UnknownRegion)
                    return region;
            }

            return null;
        }

        public string FormatPhoneNumber(string input)
        {
            if (string.IsNullOrEmpty(input))
                return string.Empty;

            return input.StartsWith('+')
                ? FormatInternationalNumber(input)
                : new string(input.Where(char.IsDigit).ToArray());
        }

        public string FormatInternationalNumber(string input)
        {
            AsYouTypeFormatter formatter = _phoneNumberUtil.GetAsYouTypeFormatter(UnknownRegion);
            string formatted = formatter.InputDigit('+');
            foreach (char digit in input.Where(char.IsDigit))
                formatted = formatter.InputDigit(digit);

            return formatted;
        }
    }
}
