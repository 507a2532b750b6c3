/*
 * Validates a selection: it passes only when the value is an AdministratorInformationViewModel,
 * otherwise reporting the shared required-field message.
 */
using System.ComponentModel.DataAnnotations;
using dalbeNia.wpf.IxneZo.Common;

namespace dalbeNia.wpf.IxneZo.ProgrammingKeys.Manage.Attributes;

public class AdministratorSelectedAttribute : ValidationAttribute
{
    protected override ValidationResult IsValid(object? value, ValidationContext validationContext)
    {
        // Null fails the type pattern, so an empty selection also gets the required message.
        return value is not AdministratorInformationViewModel administratorInformationViewModel
            ? new ValidationResult(CommonStrings.Required)
            : ValidationResult.Success;
    }
}
