/*
 * Converts between SecureString and plain strings, and checks a password against length and
 * character-class rules. Every unmet rule is returned as a PasswordRequirementErrors entry.
 * ValidatePassword unwraps the password with ToPlainString first, so a null password is checked as
 * an empty string.
 */
using System.Security;

using JaldaTra.Application.Common.SecureString;
using JaldaTra.Domain.Common.Validation;
using JaldaTra.Domain.Security;

public class SecureStringHelper : ISecureStringHelper
{
    public string ToPlainString(SecureString secureString)
    {
        if (secureString == null)
            return string.Empty;

        IntPtr ptr = IntPtr.Zero;
        try
        {
            ptr = System.Runtime.InteropServices.Marshal
                .SecureStringToGlobalAllocUnicode(secureString);

            return System.Runtime.InteropServices.Marshal.PtrToStringUni(ptr)
                ?? string.Empty;
        }
        finally
        {
            // Wipes and frees the unmanaged copy of the text, whether the conversion returned or
            // threw.
            System.Runtime.InteropServices.Marshal.ZeroFreeGlobalAllocUnicode(ptr);
        }
    }

    public SecureString ToSecureString(string value)
    {
        var result = new SecureString();

        foreach (char character in value)
            result.AppendChar(character);

        // Locks the result so later code cannot append to it or change it.
        result.MakeReadOnly();

        return result;
    }

    public List<PasswordRequirementErrors> ValidatePassword(SecureString? password)
    {
        List<PasswordRequirementErrors> requirements = [];

        string? passwordValue = ToPlainString(password);

        if (passwordValue.Length < 8)
            requirements.Add(PasswordRequirementErrors.TooShort);

        if (!passwordValue.Any(char.IsUpper))
            requirements.Add(PasswordRequirementErrors.NoUppercase);

        if (!passwordValue.Any(char.IsLower))
            requirements.Add(PasswordRequirementErrors.NoLowercase);

        if (!passwordValue.Any(char.IsDigit))
            requirements.Add(PasswordRequirementErrors.NoDigit);

        // Either a symbol such as + or punctuation such as ! counts as a special character.
        if (!passwordValue.Any(char.IsSymbol) && !passwordValue.Any(char.IsPunctuation))
            requirements.Add(PasswordRequirementErrors.NoSpecialCharacter);

        // An empty password stops here with all five character rules listed, and skips the regex
        // check.
        if (passwordValue.Length <= 0)
            return requirements;

        if (RegexValidation.IsValidPassword(passwordValue) == false)
            requirements.Add(PasswordRequirementErrors.InvalidCharacters);

        return requirements;
    }
}
