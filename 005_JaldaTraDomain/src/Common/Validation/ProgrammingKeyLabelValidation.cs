using System.Text.RegularExpressions;

namespace JaldaTra.Domain.Common.Validation
{
    public class ProgrammingKeyLabelValidation
    {
        /// <summary>
        /// Must stay equal to the regex below: one letter plus four digits.
        /// </summary>
        public const int LabelLength = 5;

        public static bool IsValidProgrammingKeyLabel(string labelToValidate)
        {
            // Prevent null or empty string
            if (string.IsNullOrWhiteSpace(labelToValidate))
            {
                return false;
            }

            // Prevent string with spaces
            else if (labelToValidate.Contains(" "))
            {
                return false;
            }

            // Prevent labels that mismatch the length for Programming Keys
            else if (labelToValidate.Length != LabelLength)
            {
                return false;
            }

            // Matches, for example, "A1234". The earlier checks only return early, since this
            // pattern already implies them.
            return Regex.IsMatch(labelToValidate, @"^[A-Za-z][0-9]{4}$");
        }
    }
}
