namespace JaldaTra.Presentation
{
    /// <summary>
    /// Service for detecting country codes and formatting phone numbers.
    /// </summary>
    public interface IPhoneNumberFormattingService
    {
        /// <summary>
        /// Tries to detect the country from the given phone number digits.
        /// </summary>
        /// <param name="digits">The phone number digits.</param>
        /// <returns>The detected country region code, or <c>null</c> if detection fails.</returns>
        string?DetectRegionFromPrefix(string digits);

        /// <summary>
        /// Formats the national digits based on the given country.
        /// </summary>
        /// <param name="input">The normalized phone number digits.</param>
        /// <returns>The formatted human-friendly string.</returns>
        string FormatPhoneNumber(string input);

        /// <summary>
        /// Formats the international digits based on the given country.
        /// </summary>
        /// <param name="input">The normalized phone number digits.</param>
        /// <returns>The formatted human-friendly string.</returns>
        string FormatInternationalNumber(string input);
    }
}
