/*
 * A WPF binding rule that fails null input and any value whose ToString is null, empty or
 * whitespace only. The failure carries null error content, and every other value is valid.
 */
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.ValidationRules
{
    public class RequiredValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            string stringValue = null;
            if (value != null)
            {
                stringValue = value.ToString();
            }
            if (string.IsNullOrWhiteSpace(stringValue))
            {
                return new ValidationResult(false, null);
            }
            return ValidationResult.ValidResult;
        }
    }
}
