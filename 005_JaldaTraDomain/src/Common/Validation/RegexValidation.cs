/*
 * Format checks, each one regular-expression match; a null argument makes Regex.IsMatch throw
 * rather than return false.
 */
using System.Text.RegularExpressions;

namespace JaldaTra.Domain.Common.Validation;

public static class RegexValidation
{
    public static bool IsValidEmail(string value)
    {
        return Regex.IsMatch(value, @"^[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z]{2,}$");
    }

    public static bool IsValidEmailPattern(string value)
    {
        // Looser: only '@' and whitespace are excluded, with a dot required after the '@'.
        return Regex.IsMatch(value, @"^[^@\s]+@[^@\s]+\.[^@\s]{2,}$");
    }

    public static bool IsValidPassword(string value)
    {
        // Allowed characters only, not starting or ending with a space; the empty string matches.
        return Regex.IsMatch(value, @"^(?! )[a-zA-Z0-9^$*.\[\]{}()?""!@#%&/\\,><':;|_~`=+\- ]*(?<! )$");
    }

    public static bool IsValidTimeZoneId(string value)
    {
        return Regex.IsMatch(value, @"^[a-zA-Z0-9\p{L}\s\-_.,'()/&]+$");
    }

    public static bool IsValidPublicKey(string value)
    {
        // Hex digits only and an even length: "0a1b" passes, "0a1" fails.
        if (Regex.IsMatch(value, @"\A\b[0-9a-fA-F]+\b\Z"))
        {
            return value.Length % 2 == 0;
        }
        return false;
    }

    public static bool IsValidLogicalLockTimeStamp(string value)
    {
        return Regex.IsMatch(value, @"^[a-zA-Z0-9\p{L}\s\-_.,'():&]+$");
    }

    public static bool IsValidTextPattern(string value)
    {
        return Regex.IsMatch(value, @"^[a-zA-Z0-9\p{L}\s\-_.,'\(\)\&]+$");
    }
}
