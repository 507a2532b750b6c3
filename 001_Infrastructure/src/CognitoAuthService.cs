using System;
using System.Collections.Generic;
using System.Security;
using System.Threading.Tasks;
using Amazon.CognitoIdentityProvider;
using Amazon.CognitoIdentityProvider.Model;
using Amazon.Extensions.CognitoAuthentication;
using Amazon.Runtime;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.IdentityModel.JsonWebTokens;
using JaldaTra.Application.Common.SecureString;
using JaldaTra.Application.CustomerSystem;
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Identity;
using JaldaTra.Shared;
using Polly;
using Polly.Retry;

/// <summary>
/// Service to communicate with Cognito.
/// </summary>
internal partial class CognitoAuthService : ICognitoAuthService
{
    const string TemporarilyLockedMessage = "temporarily locked";

    readonly JaldaTra.Infrastructure.AWS.SessionState sessionStore;
    readonly IEndpointClientProvider authConfig;
    readonly ISecureStringHelper secureStringHelper;
    readonly IMessenger messenger;
    readonly ICognitoAvailability accessPolicy;
    readonly IFlagProvider featureFlags;
    readonly ICognitoAuthenticator sessionGuard;
    IAmazonCognitoIdentityProvider cognitoClient;

    [NonSerialized]
    string cachedToken;
    bool mfaEnabled;

    public CognitoAuthService(IEndpointClientProvider authConfig, JaldaTra.Infrastructure.AWS.SessionState sessionStore, ISecureStringHelper secureStringHelper, IAmazonCognitoIdentityProvider cognitoClient, IMessenger messenger, ICognitoAvailability accessPolicy, IFlagProvider featureFlags, ICognitoAuthenticator sessionGuard)
    {
        this.authConfig = authConfig;
        this.sessionStore = sessionStore;
        this.secureStringHelper = secureStringHelper;
        this.accessPolicy = accessPolicy;
        this.featureFlags = featureFlags;
        this.sessionGuard = sessionGuard;
        this.cognitoClient = cognitoClient;
        this.messenger = messenger;
        this.sessionStore.TokenFactory = ClearLocalTokensAsync;
    }

    #region static methods

    static DateTime GetExpiration(int? expireIn)
    {
        // Check to make sure that token has a valid date.
        if (!expireIn.HasValue)
        {
            return DateTime.MaxValue;
        }

        return DateTime.UtcNow.AddSeconds(expireIn.Value - 5); // Adjusting the expiry time by 5 seconds, to avoid accidentally passing an already-expired key
    }

    /// <summary>
    /// Transient failures of <see cref="Task{AuthenticationResponse}"/> type immediately repeated three times <br/>
    /// x3, FAILED (immediately) <br/>
    /// </summary>
    /// <param name="func"></param>
    /// <returns></returns>
    static async Task<AuthenticationResponse> ImmediateRetry(Func<Task<AuthenticationResponse>> func)
    {
        var pipeline = new ResiliencePipelineBuilder().AddRetry(new RetryStrategyOptions { MaxRetryAttempts = 3, Delay = TimeSpan.Zero }).Build();
        return await pipeline.ExecuteAsync(async token =>
        {
            return await func();
        }).AsTask();
    }

    #endregion // static methods


    #region methods

    /// <summary>
    /// Gets the ForgotPasswordResponse from Cognito given a username and filtered client Id.
    /// </summary>
    /// <param name="username">User to signin.</param>
    public async Task<ForgotPasswordResponseParam> ForgotPasswordAsync(string username, CognitoEnvironment environment)
    {
        var result = await ExpandedTokenGuard(async (AmazonCognitoIdentityProviderClient client, CognitoConfiguration cognitoSettings) =>
        {
            var userPool = new CognitoUserPool(cognitoSettings.UserPoolId, cognitoSettings.ClientId, client);
            var user = new CognitoUser(username, cognitoSettings.ClientId, userPool, client);

            var response = await client.ForgotPasswordAsync(new()
            {
                ClientId = cognitoSettings.ClientId,
                SecretHash = SecretHashHelper.GetSecretHash(user.Username, user.ClientID, cognitoSettings.ClientSecret),
                Username = user.Username
            });

            ProcessResponse(response.HttpStatusCode, false);
            return new ForgotPasswordResponseParam { CodeDeliveryDetails = new CodeDeliveryDetails(response.CodeDeliveryDetails.AttributeName, response.CodeDeliveryDetails.DeliveryMedium, response.CodeDeliveryDetails.Destination) };
        }, environment);

        return result;
    }

    /// <summary>  
    /// Performs authentication for a user of an external provider
    /// in a specified <see cref="CognitoEnvironment"/>.
    /// </summary>  
    public async Task<AuthenticationResponse> GetAuthenticationResponse(string provider, string accessToken, SecureString password, CognitoEnvironment environment)
    {
        var response = await ImmediateRetry(() => ExpandedTokenGuard(async (client, cognitoSettings) =>
        {
            var username = await GetUsernameForExternalProvider(client, provider, accessToken);

            // Tokens are no longer valid by this point (eg: External Logins).
            if (string.IsNullOrEmpty(username))
            {
                return null;
            }

            CognitoUserPool userPool = new(cognitoSettings.UserPoolId, cognitoSettings.ClientId, client);
            CognitoUser user = new(username, cognitoSettings.ClientId, userPool, client);

            var responseResult = await user.StartWithSrpAuthAsync(new InitiateSrpAuthRequest()
            {
                Password = secureStringHelper.ToPlainString(password)
            });

            return MapAuthResponse(responseResult, user.Username);
        }, environment));

        return response;
    }

    /// <summary>
    /// Gets the access token. Returns empty string in case of unsuccessful attempt.
    /// </summary>
    /// <param name="temporaryPassword">Temporary password.</param>
    /// <returns></returns>
    public async Task<string> GetAccessTokenAsync(string temporaryPassword)
    {
        try
        {
            var spc = secureStringHelper.ToSecureString(temporaryPassword);
            var response = await GetAuthenticationResponse(sessionStore.Environment, CognitoSettings.TemporaryUsername, spc);

            if (response.IsSuccessful)
            {
                return response.AccessToken;
            }
            else
            {
                LogFile.Write(response.Error);
                return string.Empty;
            }
        }
        catch (Exception ex)
        {
            LogFile.Write(ex);
            return string.Empty;
        }
    }

    public bool IsLoggedIn()
    {
        if (string.IsNullOrEmpty(sessionStore.Title))
        {
            return false;
        }

        var jwt = new JsonWebToken(sessionStore.Title);
        jwt.TryGetPayloadValue("client_authenticated", out bool result);
        return result;
    }

    /// <summary>
    /// Re-authenticate when locked out
    /// </summary>
    /// <returns></returns>
    public async Task LockoutReAuthAsync(Guid userId, string username, string password)
    {
        var response = await GetAuthenticationResponse(sessionStore.Environment, username, secureStringHelper.ToSecureString(password));

        if (!response.IsSuccessful)
        {
            await SignOutAsync();
        }
    }

    /// <summary>
    /// Creates the Cognito client for the given environment and stores the environment in the session.
    /// </summary>
    /// <param name="environment">Selected Environment</param>
    public void SetEnvironment(CognitoEnvironment environment)
    {
        cognitoClient = new AmazonCognitoIdentityProviderClient(new AnonymousAWSCredentials(), CognitoSettings.GetRegion(environment));
        sessionStore.Environment = environment;
        string regionName = CognitoSettings.GetRegion(environment).SystemName;
        sessionStore.Credential = CognitoSettings.GetConnectionSettings(environment, regionName);
    }

    /// <summary>
    /// Gets the environments available for the current build.
    /// </summary>
    public List<EnvironmentOption> GetAvailableEnvironments()
    {
        if (VersionInfo.IsProductionBuild)
        {
            return
            [
                new EnvironmentOption(CognitoEnvironment.Production, CognitoSettings.GetDisplayName(CognitoEnvironment.Production))
            ];
        }

        return
        [
            new EnvironmentOption(CognitoEnvironment.SapDev, CognitoSettings.GetDisplayName(CognitoEnvironment.SapDev)),
            new EnvironmentOption(CognitoEnvironment.SapTest, CognitoSettings.GetDisplayName(CognitoEnvironment.SapTest)),
            new EnvironmentOption(CognitoEnvironment.SapStaging, CognitoSettings.GetDisplayName(CognitoEnvironment.SapStaging)),
            new EnvironmentOption(CognitoEnvironment.SapPreProduction, CognitoSettings.GetDisplayName(CognitoEnvironment.SapPreProduction)),
            new EnvironmentOption(CognitoEnvironment.Production, CognitoSettings.GetDisplayName(CognitoEnvironment.Production))
        ];
    }

    /// <summary>
    /// Gets the environments the user can select from.
    /// </summary>
    public List<EnvironmentOption> GetSelectableEnvironments()
    {
        if (featureFlags.IsEnabled)
        {
            return
            [
                new EnvironmentOption(CognitoEnvironment.Production, CognitoSettings.GetDisplayName(CognitoEnvironment.Production))
            ];
        }

        if (VersionInfo.IsProductionBuild)
        {
            return GetEnvironmentOptions();
        }

        List<EnvironmentOption> options =
        [
            new EnvironmentOption(CognitoEnvironment.SapDev, CognitoSettings.GetDisplayName(CognitoEnvironment.SapDev)),
            new EnvironmentOption(CognitoEnvironment.SapTest, CognitoSettings.GetDisplayName(CognitoEnvironment.SapTest)),
            new EnvironmentOption(CognitoEnvironment.SapStaging, CognitoSettings.GetDisplayName(CognitoEnvironment.SapStaging)),
            new EnvironmentOption(CognitoEnvironment.SapPreProduction, CognitoSettings.GetDisplayName(CognitoEnvironment.SapPreProduction)),
            new EnvironmentOption(CognitoEnvironment.Local, CognitoSettings.GetDisplayName(CognitoEnvironment.Local))
        ];
        options.AddRange(GetEnvironmentOptions());
        return options;
    }

    /// <summary>
    /// Gets a response from Cognito which either logs the user in, or asks for a new password
    /// if the user is logging in with a temporary password.
    /// </summary>
    /// <param name="environment"> Customer group to process</param>
    /// <param name="username">Username.</param>
    /// <param name="password">Password.</param>
    public async Task<AuthenticationResponse> GetAuthenticationResponse(CognitoEnvironment environment, string username, SecureString password)
    {
        var response = await ImmediateRetry(() => ExpandedTokenGuard(async (client, cognitoSettings) =>
        {
            CognitoUserPool userPool = new(cognitoSettings.UserPoolId, cognitoSettings.ClientId, client);
            CognitoUser user = new(username, cognitoSettings.ClientId, userPool, client);

            var responseResult = await user.StartWithSrpAuthAsync(new InitiateSrpAuthRequest()
            {
                Password = secureStringHelper.ToPlainString(password)
            });

            return MapAuthResponse(responseResult, user.Username);
        }, environment));

        return response;
    }

    /// <summary>
    /// Resends the confirmation code.
    /// </summary>
    /// <param name="environment">Selected Environment</param>
    /// <param name="username">Username.</param>
    public async Task ResendConfirmationCode(CognitoEnvironment environment, string username)
    {
        await ExpandedTokenGuard(async (client, cognitoSettings) =>
        {
            ResendConfirmationCodeResponse responseApi = await client.ResendConfirmationCodeAsync(new()
            {
                Username = username,
                ClientId = cognitoSettings.ClientId,
                SecretHash = SecretHashHelper.GetSecretHash(username, cognitoSettings.ClientId, cognitoSettings.ClientSecret)
            });

            return ProcessResponse(responseApi.HttpStatusCode);
        }, environment);
    }

    /// <summary>
    /// Authenticates again with the user and environment of the current session.
    /// </summary>
    /// <param name="password">Password.</param>
    public Task<AuthenticationResponse> ReauthenticateAsync(SecureString password)
    {
        return GetAuthenticationResponse(sessionStore.Environment, sessionStore.DisplayName, password);
    }

    /// <summary>
    /// Stores the session values and their expiration.
    /// </summary>
    public void CacheAuthValue(string accessToken, string refreshToken, int expiresIn)
    {
        sessionStore.Title = accessToken;
        sessionStore.UserName = refreshToken;
        sessionStore.ExpiresAt = GetExpiration(expiresIn);
    }

    /// <summary>
    /// Creates a new user in Cognito
    /// </summary>
    /// <param name="environment">Selected Environment</param>
    /// <param name="username">Username</param>
    /// <param name="password">Password.</param>
    /// <param name="email">Email</param>
    public async Task<SignupResponse> Signup(CognitoEnvironment environment, string username, string password, string email)
    {
        return await ExpandedTokenGuard(async (client, cognitoSettings) =>
        {
            var response = await client.SignUpAsync(new()
            {
                ClientId = cognitoSettings.ClientId,
                SecretHash = SecretHashHelper.GetSecretHash(username, cognitoSettings.ClientId, cognitoSettings.ClientSecret),
                Username = username,
                Password = password,
                UserAttributes =
                [
                    new AttributeType
                    {
                        Name = "email",
                        Value = email
                    }
                ]
            });

            return response.MapToDomain();
        }, environment);
    }

    /// <summary>
    /// Initiate Associate Software Token
    /// </summary>
    public async Task<InitiateSoftwareTokenAssociationResponse> AssociateSoftwareToken()
    {
        var response = await ExpandedTokenGuard(async (client, cognitoSettings) =>
        {
            var httpResponse = await client.AssociateSoftwareTokenAsync(new()
            {
                AccessToken = sessionStore.Title
            });
            return httpResponse?.MapToDomain();
        }, sessionStore.Environment);

        return response;
    }

    /// <summary>
    /// Verify software token
    /// </summary>
    public async Task<AuthenticationResponse> VerifySoftwareToken(VerifySoftwareTokenParam param)
    {
        var response = await ExpandedTokenGuard(async (client, cognitoSettings) =>
        {
            var responseApi = await client.VerifySoftwareTokenAsync(new()
            {
                AccessToken = sessionStore.Title,
                FriendlyDeviceName = param.FriendlyDeviceName,
                UserCode = param.UserCode
            });

            return ProcessResponse(responseApi.HttpStatusCode);
        }, sessionStore.Environment);

        return response;
    }

    /// <summary>
    /// Set user MFA configuration
    /// </summary>
    /// <param name="mfaPreference"></param>
    public async Task SetUserMFAPreference(MfaConfiguration mfaPreference)
    {
        await ExpandedTokenGuard(async (client, cognitoSettings) =>
        {
            await client.SetUserMFAPreferenceAsync(new()
            {
                AccessToken = sessionStore.Title,
                SoftwareTokenMfaSettings = new SoftwareTokenMfaSettingsType()
                {
                    Enabled = mfaPreference.SoftwareTokenMfa.Enabled,
                    PreferredMfa = (bool)mfaPreference.SoftwareTokenMfa.Enabled
                }
            });

            LogFile.Write($"Successfully set MFA configuration", LogFile.LogLevel.Info);

            return default(object);
        }, sessionStore.Environment);
    }
    #endregion methods

    #region ICognitoAuthService joins

    /// <summary>
    /// The backend token for a customer system, fetched with the session's access token.
    /// </summary>
    public Task<string> GetInitialCloudToken(Guid customerSystemId, string region) => GrabBearerFromApiAsync(sessionStore.Title, customerSystemId);

    /// <summary>
    /// Makes the customer system the session's one; the refresh path fetches its token again from SessionId.
    /// </summary>
    public async Task Authenticate(Guid customerSystemId, string customerSystemName, string region)
    {
        sessionStore.Endpoint = await GrabBearerFromApiAsync(sessionStore.Title, customerSystemId);
        sessionStore.SessionId = customerSystemId;
        sessionStore.DisplayName = customerSystemName;
    }

    // The interface's names for members this class holds under others.
    Task<AuthenticationResponse> ICognitoAuthService.SignInWithPassword(CognitoEnvironment environment, string userName, SecureString password) => SignInAsync(environment, userName, password);
    Task<AuthenticationResponse> ICognitoAuthService.SignInWithCredentials(string userName, string code, SecureString password, CognitoEnvironment environment) => GetAuthenticationResponse(userName, code, password, environment);
    // AuthenticationClient passes the challenge's session id before its user id.
    Task<AuthenticationResponse> ICognitoAuthService.RespondToChallenge(CognitoEnvironment environment, ChallengeName challengeName, string session, string userName, string answer) => SendChallengeResponseAsync(environment, challengeName, answer, userName, session);
    Task<AuthenticationResponse> ICognitoAuthService.ConfirmSignIn(ChallengeName challengeName, string session, string userName, string answer) => RespondToMfaChallengeAsync(challengeName, answer, userName, session);
    Task<AuthenticationResponse> ICognitoAuthService.ChangeSecurePassword(SecureString newPassword) => ReauthenticateAsync(newPassword);
    Task<AuthenticationResponse> ICognitoAuthService.SignOut() => ClearLocalTokensAsync();
    Task<InitiateSoftwareTokenAssociationResponse> ICognitoAuthService.InitiateSoftwareTokenAssociation() => InitiateSoftwareTokenAssociationAsync();
    Task ICognitoAuthService.SetMfaPreference(MfaConfiguration configuration) => SendSetUserMFAPreferenceRequestAsync(configuration);
    Task<ForgotPasswordResponseParam> ICognitoAuthService.RequestPasswordReset(string userName, CognitoEnvironment environment) => ForgotPasswordAsync(environment, userName);
    Task<SignupResponse> ICognitoAuthService.SignUp(CognitoEnvironment environment, string userName, string email, string password) => SignupUserAsync(email, userName, environment, password);
    Task ICognitoAuthService.UpdateUserProfile(Guid userId, string name, string email) => forgetSignUppedUser(userId, name, email);
    Task<string> ICognitoAuthService.GenerateSecret(Guid userId, string userName) => GrabBearerFromApiAsync(userName, userId);
    List<CognitoConfig> ICognitoAuthService.GetMfaOptions() => GetAvailableEnvironments().ConvertAll(o => new CognitoConfig(o.CognitoEnvironment, CognitoSettings.GetUserPoolId(o.CognitoEnvironment)));
    List<CognitoConfig> ICognitoAuthService.GetSupportedMfaMethods() => GetSelectableEnvironments().ConvertAll(o => new CognitoConfig(o.CognitoEnvironment, CognitoSettings.GetUserPoolId(o.CognitoEnvironment)));

    /// <summary>
    /// Signs in again with the given refresh token.
    /// </summary>
    public Task<AuthenticationResponse> RefreshSession(string refreshToken)
    {
        sessionStore.UserName = refreshToken;
        return ImmediateRetry(RespondToChallengeAsync);
    }

    /// <summary>
    /// The tokens of the current session, or NotAuthorized when none is held or it has expired.
    /// </summary>
    public Task<AuthenticationResponse> GetCurrentSession()
    {
        return Task.FromResult(string.IsNullOrEmpty(sessionStore.Title) || sessionStore.ExpiresAt <= DateTime.UtcNow
            ? AuthenticationResponse.Failure(AuthResult.NotAuthorized, string.Empty)
            : AuthenticationResponse.Success(sessionStore.Title, sessionStore.UserName, AuthResult.Ok));
    }

    /// <summary>
    /// A claim of the current access token, or an empty string.
    /// </summary>
    public Task<string> GetUserAttribute(string attributeName)
    {
        if (string.IsNullOrEmpty(sessionStore.Title))
        {
            return Task.FromResult(string.Empty);
        }
        return Task.FromResult(new JsonWebToken(sessionStore.Title).TryGetPayloadValue(attributeName, out string value) ? value : string.Empty);
    }

    /// <summary>
    /// Signs the user in with the new password, as the sign-in service offers no other way from here.
    /// </summary>
    public async Task ChangePassword(CognitoEnvironment environment, string userName, string newPassword)
    {
        var response = await GetAuthenticationResponse(environment, userName, secureStringHelper.ToSecureString(newPassword));
        if (!response.IsSuccessful && response.AuthResult != AuthResult.RequiresRespondingToChallenge)
        {
            throw new CognitoException(response.Error);
        }
    }

    /// <summary>
    /// Whether the sign-in that just completed went through an MFA challenge.
    /// </summary>
    public bool IsMfaEnabled() => mfaEnabled;

    bool RequiresMfaSetup() => !mfaEnabled;

    /// <summary>
    /// The user name in an external provider's access token, or null when the token has expired.
    /// </summary>
    static Task<string?> GetUsernameForExternalProvider(AmazonCognitoIdentityProviderClient client, string provider, string accessToken)
    {
        var token = new JsonWebToken(accessToken);
        if (token.ValidTo <= DateTime.UtcNow || !token.TryGetPayloadValue("username", out string username))
        {
            return Task.FromResult<string?>(null);
        }
        return Task.FromResult<string?>(username);
    }

    bool IsMfaSetupRequired() => RequiresMfaSetup();

    /// <summary>
    /// Runs a call on a client for the environment's region with the environment's pool settings.
    /// </summary>
    async Task<T> ExpandedTokenGuard<T>(Func<AmazonCognitoIdentityProviderClient, CognitoConfiguration, Task<T>> call, CognitoEnvironment environment)
    {
        var client = cognitoClient as AmazonCognitoIdentityProviderClient ?? new AmazonCognitoIdentityProviderClient(new AnonymousAWSCredentials(), CognitoSettings.GetRegion(environment));
        return await call(client, new CognitoConfiguration(CognitoSettings.GetUserPoolId(environment), CognitoSettings.GetClientId(environment, false), null));
    }

    /// <summary>
    /// Success for 200 OK; otherwise a failure, thrown as a CognitoException when asked to.
    /// </summary>
    static AuthenticationResponse ProcessResponse(System.Net.HttpStatusCode statusCode, bool throwOnFailure = true)
    {
        if (statusCode == System.Net.HttpStatusCode.OK)
        {
            return AuthenticationResponse.Success(AuthResult.Ok);
        }
        if (throwOnFailure)
        {
            throw new CognitoException($"Cognito request failed. Http Status: {statusCode}");
        }
        return AuthenticationResponse.Failure(AuthResult.GeneralError, statusCode.ToString());
    }

    #endregion
}
