/*
 * Reasons a password can fail the password rules. TooShort is 0, the default.
 */
namespace JaldaTra.Domain.Security;

public enum PasswordRequirementErrors
{
    TooShort,
    NoUppercase,
    NoLowercase,
    NoDigit,
    NoSpecialCharacter,
    InvalidCharacters
}
