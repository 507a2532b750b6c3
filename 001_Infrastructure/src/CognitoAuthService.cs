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
using JaldaTra.Domain.Identity;
using JaldaTra.Shared;
using Polly;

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
        this.sessionStore.Init(ClearLocalTokensAsync);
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
        var pipeline = CognitoApiClient.CreatePipeline(3);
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

            var result = ProcessResponse(response.HttpStatusCode, false).Exception;
            return new ForgotPasswordResponseParam(result);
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
                Password = password.GetPlainValue()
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
            var spc = SecureStringHelper.ConvertToSecureString(temporaryPassword);
            var response = await GetAuthenticationResponse(sessionStore.Environment(), CognitoSettings.TemporaryUsername, spc);

            if (response.IsPassed)
            {
                return response.AccessToken;
            }
            else
            {
                LogFile.Write(response.Exception);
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
        var jwt = new JsonWebToken(sessionStore.Title());
        jwt.TryGetPayloadValue("client_authenticated", out bool result);
        return result;
    }

    /// <summary>
    /// Re-authenticate when locked out
    /// </summary>
    /// <returns></returns>
    public async Task LockoutReAuthAsync(Guid userId, string username, string password)
    {
        var response = await GetAuthenticationResponse(sessionStore.Environment(), username, SecureStringHelper.ConvertToSecureString(password));

        if (!response.IsPassed)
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
        sessionStore.SetEnvironment(environment);
        string regionName = CognitoSettings.GetRegion(environment).SystemName;
        sessionStore.SetPoolConfiguration(CognitoSettings.GetPoolConfiguration(environment, regionName));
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
            new EnvironmentOption(CognitoEnvironment.Development, CognitoSettings.GetDisplayName(CognitoEnvironment.Development)),
            new EnvironmentOption(CognitoEnvironment.Test, CognitoSettings.GetDisplayName(CognitoEnvironment.Test)),
            new EnvironmentOption(CognitoEnvironment.Staging, CognitoSettings.GetDisplayName(CognitoEnvironment.Staging)),
            new EnvironmentOption(CognitoEnvironment.PreProduction, CognitoSettings.GetDisplayName(CognitoEnvironment.PreProduction)),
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
            new EnvironmentOption(CognitoEnvironment.Development, CognitoSettings.GetDisplayName(CognitoEnvironment.Development)),
            new EnvironmentOption(CognitoEnvironment.Test, CognitoSettings.GetDisplayName(CognitoEnvironment.Test)),
            new EnvironmentOption(CognitoEnvironment.Staging, CognitoSettings.GetDisplayName(CognitoEnvironment.Staging)),
            new EnvironmentOption(CognitoEnvironment.PreProduction, CognitoSettings.GetDisplayName(CognitoEnvironment.PreProduction)),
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
                Password = password.GetPlainValue()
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
        return GetAuthenticationResponse(sessionStore.Environment(), sessionStore.DisplayName(), password);
    }

    /// <summary>
    /// Stores the session values and their expiration.
    /// </summary>
    public void UpdateSession(string displayName, string defaultLifetime, int expiresIn)
    {
        sessionStore.SetDisplayName(displayName);
        sessionStore.SetDefaultLifetime(defaultLifetime);
        sessionStore.SetExpiration(GetExpiration(expiresIn));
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
                AccessToken = sessionStore.Title()
            });
            return httpResponse?.MapToDomain();
        }, sessionStore.Environment());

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
                AccessToken = sessionStore.Title(),
                FriendlyDeviceName = param.FriendlyDeviceName,
                UserCode = param.MfaCode
            });

            return ProcessResponse(responseApi.HttpStatusCode);
        }, sessionStore.Environment());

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
                AccessToken = sessionStore.Title(),
                SoftwareTokenMfaSettings = new SoftwareTokenMfaSettingsType()
                {
                    Enabled = mfaPreference.Mfa.Enabled,
                    PreferredMfa = (bool)mfaPreference.Mfa.Enabled
                }
            });

            LogFile.Write($"Successfully set MFA configuration", LogFile.LogLevel.Info);

            return default(object);
        }, sessionStore.Environment());
    }
    #endregion methods
}
