namespace JaldaTra.Domain.Users.Validations;
/// <summary>
/// Provides methods for validating, formatting, and checking phone numbers according to common rules and formats.
/// </summary>
/// <remarks>The PhoneNumberValidator class is sealed and cannot be inherited. All methods are static and can be
/// used without instantiating the class. This utility is suitable for scenarios such as user input validation,
/// telephony integration, or data normalization where phone number correctness is required.</remarks>
public sealed class PhoneNumberValidator
{
    /// <summary>
    /// Inclusive bounds on the count of characters that are not separators or punctuation, with a
    /// '+' excluded.
    /// </summary>
    private const int MaximumPhoneNumberLength = 15;
    private const int MinimumPhoneNumberLength = 7;

    /// <summary>
    /// The private constructor stops instances being created outside the class; all members are
    /// static.
    /// </summary>
    private PhoneNumberValidator()
    {

    }
    /// <summary>
    /// Removes all spaces and dashes from the specified phone number string.
    /// </summary>
    /// <param name="phnumber">The phone number string from which to erase separators. Must not be null.</param>
    /// <returns>A string containing the phone number with all space and dash characters removed.</returns>
    public static string EraseSeparators(string phnumber)
    {
        // Only the ASCII space and hyphen are removed; tabs, parentheses and dots remain.
        return phnumber.Replace(" ", string.Empty).Replace("-", string.Empty);
    }

    /// <summary>
    /// Determines whether the specified phone number string is in international format (starts with a '+' symbol).
    /// </summary>
    /// <param name="phnumber">The phone number string to evaluate. After spaces and dashes are removed, any character other
    /// than digits and a leading '+' is considered invalid. The number must also pass <see cref="IsPhoneNumber"/>.</param>
    /// <param name="allowNull">true to treat a null or empty phone number as valid; otherwise, false to treat it as invalid.</param>
    /// <returns>true if the phone number is in international format and contains only valid characters; otherwise, false.</returns>
    public static bool IsNumberInInternationFormat(string phnumber, bool allowNull)
    {
        // Null or empty returns allowNull before any indexing, so the phnumber[0] check below
        // always has a character.
        if (string.IsNullOrEmpty(phnumber))
        {
            return allowNull;
        }

        var phNumberToCheck =EraseSeparators(phnumber);
        var charToCheck = '+';
        var phNumberMaxLenght = phNumberToCheck.Length - 1;
        var j = 0;
        while (j <= phNumberMaxLenght)
        {
            var charOfphNumber = phNumberToCheck[j];
            // After erasing, only digits and '+' pass, so parentheses or dots fail here even
            // though IsPhoneNumber accepts them.
            if (!char.IsNumber(charOfphNumber) && !charOfphNumber.Equals(charToCheck))
            {
                return false;
            }

            if (j > 0 && charOfphNumber.Equals(charToCheck))
            {
                return false;
            }

            j++;
        }

        // This reads the raw input, not phNumberToCheck, so a space before the leading '+' fails
        // here.
        if (!phnumber[0].Equals(charToCheck))
        {
            return false;
        }

        return IsPhoneNumber(phnumber);
    }

    /// <summary>
    /// Determines whether the specified string is a valid phone number according to the expected format rules.
    /// </summary>
    /// <remarks>Separators and punctuation such as parentheses and dashes are not counted towards the length. The number,
    /// without a '+' sign, must be between 7 and 15 characters long. A dash is not allowed as the first character, and the
    /// '+' sign must appear only as the first character if used.</remarks>
    /// <param name="phnumber">The string to evaluate. Must be a non-null string containing only digits, '+', separators or
    /// punctuation characters (such as spaces, dashes, or parentheses).</param>
    /// <returns>true if the specified string conforms to the standard phone number pattern; otherwise, false.</returns>
    public static bool IsPhoneNumber(string phnumber)
    {
        if (!IsNumberOfValidLength(phnumber))
        {
            return false;
        }

        var planusCharacter = '+';
        var maxPhNumberLength = phnumber.Length - 1;
        var index = 0;
        while (index <= maxPhNumberLength)
        {
            var currentcharofphnumber = phnumber[index];
            var isvalid = char.IsNumber(currentcharofphnumber)
                || currentcharofphnumber.Equals(planusCharacter)
                || char.IsSeparator(currentcharofphnumber)
                || char.IsPunctuation(currentcharofphnumber);
            if (!isvalid)
            {
                return false;
            }

            if (index > 0 && currentcharofphnumber.Equals(planusCharacter))
            {
                return false;
            }

            // A dash is rejected only in first position; elsewhere it counts as punctuation and is
            // allowed.
            if (index == 0 && currentcharofphnumber.Equals('-'))
            {
                return false;
            }

            index++;
        }

        return true;
    }

    static bool IsNumberOfValidLength(string phnumber)
    {
        var compliance = string.Empty;
        var hasPlusCharacter = false;
        var planusCharacter = '+';
        var maxPhNumberLength = phnumber.Length - 1;

        var index = 0;
        while (index <= maxPhNumberLength)
        {
            var currentcharofphnumber = phnumber[index];
            // '+' is a math symbol, not punctuation, so it is kept here and then excluded by the
            // subtraction below.
            if (!char.IsSeparator(currentcharofphnumber) && !char.IsPunctuation(currentcharofphnumber))
            {
                compliance = compliance + currentcharofphnumber;
                if (currentcharofphnumber.Equals(planusCharacter))
                {
                    hasPlusCharacter = true;
                }
            }

            index++;
        }

        // Example: "+358 40-123 4567" keeps "+358401234567", 13 characters, giving length 12. Only
        // one is subtracted however many '+' appear.
        var length = hasPlusCharacter ? compliance.Length - 1 : compliance.Length;
        if (length < MinimumPhoneNumberLength)
        {
            return false;
        }

        return length <= MaximumPhoneNumberLength;
    }

}
