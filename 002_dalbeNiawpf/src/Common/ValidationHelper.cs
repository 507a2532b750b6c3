/*
 * Runs the DataAnnotations attributes on one named property of sender against a candidate value,
 * and returns the first failure or ValidationResult.Success when none fail.
 */
using System.ComponentModel.DataAnnotations;

namespace dalbeNia.wpf.Common;

internal static class ValidationHelper
{
    public static ValidationResult? ValidateProperty(object? value, string propertyName, object sender)
    {
        var results = new List<ValidationResult>();
        Validator.TryValidateProperty(value, new ValidationContext(sender) { MemberName = propertyName }, results);
        return results.FirstOrDefault() ?? ValidationResult.Success;
    }
}
