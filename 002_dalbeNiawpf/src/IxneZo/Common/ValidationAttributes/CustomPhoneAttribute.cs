/*
 * Checks a value as a phone number through PhoneNumberValidation and uses a localized helper text
 * as the error message. A null value, or one whose ToString gives null or empty, passes, so this
 * attribute never rejects a blank field.
 */
using dalbeNia.wpf.IxneZo.Common.ValidationAttributes;
using JaldaTra.Domain.Common.Validation;
using System.ComponentModel.DataAnnotations;

namespace dalbeNia.wpf.IxneZo.Common.ValidationAttributes
{
    internal class CustomPhoneAttribute : ValidationAttribute
    {
        public CustomPhoneAttribute()
        {
            ErrorMessage = CommonStrings.PhoneNumberHelperText;
        }

        public override bool IsValid(object? value)
        {
            var validatalbeValue = default(string);
            if (value != null)
            {
                validatalbeValue = value.ToString();
            }
            if (string.IsNullOrEmpty(validatalbeValue))
            {
                return true;
            }

            return PhoneNumberValidation.IsValidPhoneNumber(validatalbeValue);
        }
    }
}
