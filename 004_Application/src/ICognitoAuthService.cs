/*
 * Wraps Cognito account work. This covers sign-up and its confirmation, sign-in by password,
 * credentials or challenge answer, session lookup, refresh, reauthentication and sign-out, and
 * password change and reset. It also updates and verifies profile attributes, sets up MFA through
 * software tokens and preferences, and lists environments and MFA options. Some calls name a
 * CognitoEnvironment and others take none.
 */
using System.Security;
using JaldaTra.Application.CustomerSystem;
using JaldaTra.Domain.Identity;

public interface ICognitoAuthService
{
    Task UpdateUserProfile(Guid userId, string name, string email);
    Task<string> GenerateSecret(Guid userId, string userName);
    /// <summary>
    /// Together with VerifySoftwareToken, this follows Cognito's software-token MFA setup: first
    /// associate, then verify a code from the authenticator app.
    /// </summary>
    Task<InitiateSoftwareTokenAssociationResponse> InitiateSoftwareTokenAssociation();
    Task<AuthenticationResponse> VerifySoftwareToken(VerifySoftwareTokenParam param);
    bool IsMfaEnabled();
    Task SetMfaPreference(MfaConfiguration configuration);
    Task<string> GetUserAttribute(string attributeName);
    Task<AuthenticationResponse> SignOut();
    Task<AuthenticationResponse> RefreshSession(string refreshToken);
    void SetEnvironment(CognitoEnvironment environment);
    Task ChangePassword(CognitoEnvironment environment, string userName, string newPassword);
    /// <summary>
    /// RequestPasswordReset and SignInWithCredentials take the environment last; ChangePassword,
    /// SignInWithPassword and the other calls that take an environment take it first.
    /// </summary>
    Task<ForgotPasswordResponseParam> RequestPasswordReset(string userName, CognitoEnvironment environment);
    Task<AuthenticationResponse> SignInWithCredentials(string userName, string code, SecureString password, CognitoEnvironment environment);
    List<CognitoConfig> GetMfaOptions();
    List<CognitoConfig> GetSupportedMfaMethods();
    Task<AuthenticationResponse> SignInWithPassword(CognitoEnvironment environment, string userName, SecureString password);
    Task ResendConfirmationCode(CognitoEnvironment environment, string userName);
    /// <summary>
    /// Answers a pending challenge; the session argument is the Cognito session string from the
    /// response that raised it.
    /// </summary>
    Task<AuthenticationResponse> RespondToChallenge(CognitoEnvironment environment, ChallengeName challengeName, string userName, string session, string answer);
    Task<AuthenticationResponse> GetCurrentSession();
    /// <summary>
    /// Takes the password as a plain string, unlike the sign-in calls, which take a SecureString.
    /// </summary>
    Task<SignupResponse> SignUp(CognitoEnvironment environment, string userName, string email, string password);
    Task<AuthenticationResponse> ChangeSecurePassword(SecureString newPassword);
    Task<AuthenticationResponse> ConfirmSignIn(ChallengeName challengeName, string userName, string session, string answer);
    void CacheAuthValue(string key, string value, int lifetimeSeconds);

    /// <summary>
    /// The confirmation code comes before the user name, and both are strings, so a swap still
    /// compiles.
    /// </summary>
    Task ConfirmSignUpAsync(CognitoEnvironment environment, string confirmationCode, string username);
    Task<AuthenticationResponse> ReauthenticateAsync(SecureString password);
    Task ResendVerificationCodeAsync();
    Task<string> SendUpdateUserAttributesRequestAsync(string name);
    Task<AuthenticationResponse> SendVerifyUserAttributeRequestAsync(string code);
    List<EnvironmentOption> GetAvailableEnvironments();
    List<EnvironmentOption> GetSelectableEnvironments();
    /// <summary>
    /// The backend token of the signed-in user for the given customer system, without switching to it.
    /// </summary>
    Task<string> GetInitialCloudToken(Guid customerSystemId, string region);
    /// <summary>
    /// Switches the session to the given customer system with its backend token.
    /// </summary>
    Task Authenticate(Guid customerSystemId, string customerSystemName, string region);
}
