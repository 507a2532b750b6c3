/*
 * Signs a user in with a password or by answering an MFA challenge with a code, and checks SSO
 * results. The password and MFA paths each come in two forms: one takes a nullable
 * CognitoEnvironment, and the other takes no environment.
 */
using System.Security;
using JaldaTra.Application.CustomerSystem;
using JaldaTra.Domain.Identity;

public interface IAuthenticationService
{
    Task<AuthenticationResponse> AuthenticateWithPassword(CognitoEnvironment? environment, string userName, SecureString password);
    Task<AuthenticationResponse> AuthenticateWithSecurePassword(SecureString password);
    Task<AuthenticationResponse> AuthenticateWithMfaChallenge(CognitoEnvironment? environment, MfaChallenge challenge, string code);
    Task<AuthenticationResponse> AuthenticateWithMfaCode(MfaChallenge challenge, string code);
    bool IsSsoAuthenticationSuccessful(SsoAuthenticationResultsDto results);
}
