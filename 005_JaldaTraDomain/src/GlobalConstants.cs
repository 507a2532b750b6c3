namespace JaldaTra.Domain;

/// <summary>
/// Provides a collection of global constants used throughout the application to ensure consistency and maintainability.
/// </summary>
/// <remarks>This class contains static readonly fields that define commonly used limits and parameters, such as
/// the maximum allowed length for free search query parameters or filter logic. Centralizing these values helps prevent
/// magic numbers and inconsistencies across different modules of the application.</remarks>
public static class GlobalConstants
{
    /// <summary>
    /// Gets the maximum allowed length, in characters, for the free search query parameter.
    /// </summary>
    /// <remarks>Use this constant to validate or restrict the input length of the free search query
    /// parameter.
    /// Exceeding this limit may result in server-side validation errors or unexpected behavior.</remarks>
    public static readonly int MaximumLengthForFreeSearchQueryParameter = 255;
}
