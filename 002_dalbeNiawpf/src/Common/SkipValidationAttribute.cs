namespace dalbeNia.wpf.Common;

/// <summary>
/// Marks a property that recursive validation skips, together with everything beneath it.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public sealed class SkipValidationAttribute : Attribute
{
}
