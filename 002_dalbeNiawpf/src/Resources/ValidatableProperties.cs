using JaldaTra.Shared;

namespace dalbeNia.wpf.Resources;

/// <summary>
/// Display names of the validated user properties, read through
/// <c>[Display(ResourceType = typeof(ValidatableProperties), Name = ...)]</c> by the validation
/// messages. Each name is the shared string of the same name.
/// </summary>
public static class ValidatableProperties
{
    public static string PhoneNumber => SharedStrings.PhoneNumber;
}
