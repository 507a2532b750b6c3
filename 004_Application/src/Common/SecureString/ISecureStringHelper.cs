/*
 * Converts between SecureString and plain strings, and checks a SecureString password against
 * requirements, returning PasswordRequirementErrors values.
 */
using JaldaTra.Domain.Security;

namespace JaldaTra.Application.Common.SecureString;

public interface ISecureStringHelper
{
    string ToPlainString(System.Security.SecureString secureString);
    System.Security.SecureString ToSecureString(string value);
    List<PasswordRequirementErrors> ValidatePassword(System.Security.SecureString password);
}
