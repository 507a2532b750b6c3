/*
 * Choices for whether a registration invitation is sent by email or not sent at all.
 */
namespace JaldaTra.Domain.Users;

public enum RegistrationInvitationMethod
{
    Email,
    DoNotSend
}
