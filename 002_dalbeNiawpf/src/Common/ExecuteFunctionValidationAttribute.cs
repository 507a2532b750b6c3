/*
 * Validates a property by calling a named parameterless instance method, public or non-public, on
 * the object being validated, and treating any non-empty text it returns as the error message.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace dalbeNia.wpf.Common
{
    [Obsolete]
    [AttributeUsage(AttributeTargets.Property)]
    public class ExecuteFunctionValidationAttribute : ValidationAttribute
    {
        private readonly string _isValidFunctionName;

        public ExecuteFunctionValidationAttribute(string isValidFunctionName)
        {
            this._isValidFunctionName = isValidFunctionName;
        }

        public string IsValidFunctionName => _isValidFunctionName;

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {

            // Invoke passes no arguments, and the return value's ToString becomes the message, so
            // a null return counts as valid.
            var isValid = (validationContext.ObjectInstance.GetType()
                .GetMethod(IsValidFunctionName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public)
                .Invoke(validationContext.ObjectInstance, null))?.ToString();
            if (!string.IsNullOrEmpty(isValid))
            {
                return new ValidationResult(isValid, [validationContext.MemberName]);

            }
            // A null result is how ValidationAttribute reports success.
            return null;
        }
    }
}
