/*
 * Lists the second-factor choices: none, SMS, email, or time-based one-time password.
 */
namespace JaldaTra.Application.Authentication;

public enum MfaMethod
{
    None,
    Sms,
    Email,
    TimeBasedOneTimePassword,
}
