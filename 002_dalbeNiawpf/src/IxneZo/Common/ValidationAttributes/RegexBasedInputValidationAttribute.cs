/*
 * Checks the string form of a value with one RegexValidation check, chosen by the
 * RegexValidationType given at construction; Default, a generic text pattern, is used when none is
 * given. Null and empty values pass. Before the check, an object being validated that is a
 * LocalizableObservableValidator refreshes its culture, so the resource strings read afterwards
 * match it. The Email and PublicKey cases overwrite the attribute's ErrorMessage before returning,
 * and that text stays on the instance.
 */
using dalbeNia.wpf.Common;
using JaldaTra.Domain.Common.Validation;
using System.ComponentModel.DataAnnotations;

namespace dalbeNia.wpf.IxneZo.Common.ValidationAttributes
{
    internal class RegexBasedInputValidationAttribute : ValidationAttribute
    {
        private readonly RegexValidationType _regexValidationType;
        public RegexBasedInputValidationAttribute(RegexValidationType regexValidationType = RegexValidationType.Default)
        {
            ErrorMessage = CommonStrings.FieldContainsInvalidCharacters;            
            _regexValidationType = regexValidationType;
        }
        public RegexValidationType RegexValidationType
        {
            get
            {
                return _regexValidationType;
            }
        }
        protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
        {
            // ObjectInstance is the object that owns the validated member; objects of other types
            // skip the refresh.
            var localizableObject = validationContext.ObjectInstance as LocalizableObservableValidator;
            if (localizableObject != null)
            {
                localizableObject.RefreshCulture();
            }

            var validatableValue = default(string);
            if (value != null)
            {
                validatableValue = value.ToString();
            }
            // Blank input is accepted, so this attribute never rejects an empty field on its own.
            if (string.IsNullOrEmpty(validatableValue))
            {
                return ValidationResult.Success;
            }

            var regexValidationType = this.RegexValidationType;
            // The type is fixed for each instance, so every call on one attribute runs the same
            // branch.
            switch (regexValidationType)
            {
                case RegexValidationType.Default:
                    if (!RegexValidation.IsValidTextPattern(validatableValue))
                    {
                        return new ValidationResult(this.ErrorMessage);
                    }
                    return ValidationResult.Success;
                case RegexValidationType.Email:
                    // The email message is set first and replaced in only one case, so each call
                    // starts from it. If the pattern check fails, the email error is used whatever
                    // IsValidEmail says. If the pattern passes but IsValidEmail fails, the
                    // invalid-characters message is used. If both pass, the value is valid.
                    ErrorMessage = IxneZo.Users.UsersStrings.EmailValidationError;
                    var isValidEmailPattern = RegexValidation.IsValidEmailPattern(validatableValue);
                    var isValidEmail = RegexValidation.IsValidEmail(validatableValue);
                    if (!isValidEmail && isValidEmailPattern)
                    {
                        ErrorMessage = CommonStrings.FieldContainsInvalidCharacters;
                    }
                    // Both checks must pass; if either fails, the message chosen above is
                    // returned.
                    if (!(isValidEmailPattern && isValidEmail))
                    {
                        return new ValidationResult(this.ErrorMessage);
                    }
                    return ValidationResult.Success;
                case RegexValidationType.TimeZoneId:
                    if (!RegexValidation.IsValidTimeZoneId(validatableValue))
                    {
                        return new ValidationResult(this.ErrorMessage);
                    }
                    return ValidationResult.Success;
                case RegexValidationType.PublicKey:
                    // The other cases keep the message already on the attribute; this one puts a
                    // message specific to public keys in its place.
                    ErrorMessage = CommonStrings.PublicKeyFieldContainsInvalidCharacters;
                    if (!RegexValidation.IsValidPublicKey(validatableValue))
                    {
                        return new ValidationResult(this.ErrorMessage);
                    }
                    return ValidationResult.Success;
                case RegexValidationType.LogicalLockTimeStamp:
                    if (!RegexValidation.IsValidLogicalLockTimeStamp(validatableValue))
                    {
                        return new ValidationResult(this.ErrorMessage);
                    }
                    return ValidationResult.Success;
                case RegexValidationType.Password:
                    if (!RegexValidation.IsValidPassword(validatableValue))
                    {
                        return new ValidationResult(this.ErrorMessage);
                    }
                    return ValidationResult.Success;
                // Any enum value without its own case falls back to the same text-pattern check as
                // Default.
                default:
                    if (!RegexValidation.IsValidTextPattern(validatableValue))
                    {
                        return new ValidationResult(this.ErrorMessage);
                    }
                    return ValidationResult.Success;
            }
        }
    }
}
