/*
 * Runs a PKCE authorization-code sign-in against the Cognito endpoints supplied by
 * CognitoSettings. The sign-in is driven by a callback URL that reaches the app. BuildAuthorizeUrl
 * creates a random state and code verifier, stores them with the session's environment and a
 * ten-minute expiry in a static dictionary shared by all instances, and returns the authorize URL.
 * When a callback arrives, either from the listener or through ProcessCallback, OnCallbackReceived
 * runs on a worker task: it parses the code and state, consumes the matching pending entry, posts
 * the code and verifier to the token endpoint, and validates the tokens. Every outcome, success or
 * failure, goes out as an SsoAuthenticationCompletedMessage through the messenger and is not
 * returned to the caller.
 */
using System.Collections.Concurrent;
using System.Net.Http;
using System.Text.Json;
using System.Web;
using CommunityToolkit.Mvvm.Messaging;
using JaldaTra.Application.CustomerSystem;
using JaldaTra.Domain.Identity;
using JaldaTra.Shared;

public class SsoAuthenticationService : ISsoProvider, IDisposable
{
    private const string CODE_RESPONSE_TYPE = "code";
    private const string PREVIEW_SCOPES = "email+openid+profile";  // URL-encoded with plus
    private const string PRODUCTION_CLIENT_ID = "YOUR_CLIENT_ID";
    /// <summary>
    /// Keyed by the state value. Because it is static, a callback handled by any instance can
    /// consume a request started by another. Entries leave only when consumed or pruned after
    /// expiry.
    /// </summary>
    private static readonly ConcurrentDictionary<string, (DateTime expiresAt, CognitoEnvironment environment, string codeVerifier)> _pendingAuthRequests;
    private static readonly TimeSpan _authRequestExpiry;
    private readonly TokenValidator _tokenValidator;
    private readonly IMessenger _messenger;
    private readonly CallbackListener _callbackListener;
    private readonly JaldaTra.Infrastructure.AWS.SessionState _sessionState;
    /// <summary>
    /// These two fields hand the code and the parsed tokens between LoginWithSSOAsync,
    /// ExchangeAuthorizationCodeAsync and GetAuthenticationResult, so all callbacks on one instance
    /// share them.
    /// </summary>
    private string _authorizationCode;
    private SsoAuthenticationResultsDto _ssoAuthenticationResultsDto;
    private bool _disposedValue;

    static SsoAuthenticationService()
    {
        _pendingAuthRequests = new ConcurrentDictionary<string, (DateTime, CognitoEnvironment, string)>();
        _authRequestExpiry = TimeSpan.FromMinutes(10);
    }

    public SsoAuthenticationService(
        TokenValidator tokenValidator,
        IMessenger messenger,
        CallbackListener callbackListener,
        JaldaTra.Infrastructure.AWS.SessionState sessionState)
    {
        _tokenValidator = tokenValidator;
        _messenger = messenger;
        _callbackListener = callbackListener;
        _sessionState = sessionState;
        // The handler is added before Start, so it is already in place when the listener delivers
        // its first message.
        _callbackListener.AddMessageHandler(OnCallbackReceived);
        _callbackListener.Start();
    }

    /// <summary>
    /// Missing fields become null, or 0 for expires_in, so an empty object still yields a DTO. Only
    /// JSON that fails to parse is rethrown, as InvalidOperationException.
    /// </summary>
    private static SsoAuthenticationResultsDto ExtractTokensFromSsoDto(string ssoResponse)
    {
        try
        {
            using (var doc = JsonDocument.Parse(ssoResponse))
            {
                var root = doc.RootElement;

                var dto = new SsoAuthenticationResultsDto
                {
                    AccessToken = root.TryGetProperty("access_token", out var accessToken)
                        ? accessToken.GetString()
                        : null,
                    RefreshToken = root.TryGetProperty("refresh_token", out var refreshToken)
                        ? refreshToken.GetString()
                        : null,
                    IdToken = root.TryGetProperty("id_token", out var idToken)
                        ? idToken.GetString()
                        : null,
                    ExpiresIn = root.TryGetProperty("expires_in", out var expiresIn)
                        ? expiresIn.GetInt32()
                        : 0,
                    TokenType = root.TryGetProperty("token_type", out var tokenType)
                        ? tokenType.GetString()
                        : null
                };

                return dto;
            }
        }
        catch (JsonException ex)
        {
            throw new InvalidOperationException($"{SharedStrings.SSO_Unexpected_Response_Format}", ex);
        }
    }

    private static bool ValidateIdToken(string authorizationCallbackUrl, out string code, out string state)
    {
        bool Result = default;
        code = string.Empty;
        state = string.Empty;

        try
        {
            // This first match is case-sensitive, but the check below ignores case.
            var scheme = ConfigValues.BlockedPrefixes.FirstOrDefault(prefix => authorizationCallbackUrl.StartsWith(prefix + "://"));
            if (scheme == null)
            {
                return false;
            }

            if (authorizationCallbackUrl.StartsWith(scheme + "://" + ConfigValues.DefaultValue, StringComparison.OrdinalIgnoreCase) == false)
            {
                return false;
            }

            var Uri = new Uri(authorizationCallbackUrl);
            var QueryString = HttpUtility.ParseQueryString(Uri.Query);

            var retrivedCode = QueryString[Constants.SSO_AUTHORIZATION_CODE_KEY] ?? string.Empty;
            code = retrivedCode;
            var retrivedState = QueryString[Constants.SSO_STATE_KEY] ?? string.Empty;
            state = retrivedState;

            Result = !string.IsNullOrEmpty(code);
        }
        catch (Exception)
        {
            Result = false;
        }

        return Result;
    }

    /// <summary>
    /// 32 random bytes become 44 Base64 characters with one '=' pad. Trimming the pad and mapping
    /// '+' and '/' to '-' and '_' leaves a 43-character URL-safe string.
    /// </summary>
    private static string GenerateCodeVerifier()
    {
        byte[] bytes = new byte[32];
        using var rng = System.Security.Cryptography.RandomNumberGenerator.Create();

        rng.GetBytes(bytes);

        return Convert.ToBase64String(bytes)
            .TrimEnd('=')
            .Replace('+', '-')
            .Replace('/', '_');
    }

    private static CognitoEnvironmentState TryConsumeAuthRequest(string state)
    {
        if (string.IsNullOrEmpty(state))
            return new CognitoEnvironmentState(false, default);

        // The entry is removed before its expiry is checked, so each state can succeed at most
        // once, and an expired one is still discarded.
        if (!_pendingAuthRequests.TryRemove(state, out var pendingRequest))
            return new CognitoEnvironmentState(false, default);

        if (DateTime.UtcNow > pendingRequest.expiresAt)
            return new CognitoEnvironmentState(false, default);

        return new CognitoEnvironmentState(true, pendingRequest.environment, pendingRequest.codeVerifier);
    }

    private static string ExtractDomainFromUserId(string email)
    {
        if (string.IsNullOrWhiteSpace(email))
            return null;

        int atIndex = email.LastIndexOf('@');
        if (atIndex <= 0 || atIndex >= email.Length - 1)
            return null;

        return email.Substring(atIndex + 1);
    }

    private static void CleanupExpiredAuthRequests()
    {
        var now = DateTime.UtcNow;
        // Keys are collected into an array first, so removal does not change the collection being
        // enumerated. TryRemove tolerates a key already consumed by a callback in the meantime.
        var expiredKeys = _pendingAuthRequests
            .Where(kvp => now > kvp.Value.expiresAt)
            .Select(kvp => kvp.Key)
            .ToArray();

        foreach (var key in expiredKeys)
        {
            _pendingAuthRequests.TryRemove(key, out _);
        }
    }

    /// <summary>
    /// A second call returns early. The listener is disposed only if it implements IDisposable.
    /// </summary>
    public void Dispose()
    {
        if (_disposedValue)
        {
            return;
        }

        (_callbackListener as IDisposable)?.Dispose();
        _disposedValue = true;
        GC.SuppressFinalize(this);
    }

    public bool IsCallbackUrl(string url)
    {
        // Returns whatever the listener's TrySend reports for this URL.
        return _callbackListener.TrySend(url);
    }

    public string BuildAuthorizeUrl(string email)
    {
        var environment = _sessionState.Environment;
        // The state reuses the verifier generator, so it is also 43 URL-safe characters and can go
        // into the query unescaped.
        var state = GenerateCodeVerifier();
        var codeVerifier = GenerateCodeVerifier();
        // The S256 challenge is the unpadded Base64url form of the SHA-256 hash of the ASCII
        // verifier. The 32-byte hash always encodes to 43 characters.
        var codeChallenge = System.Buffers.Text.Base64Url.EncodeToString(System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.ASCII.GetBytes(codeVerifier)));

        // The entry must exist before the URL leaves this method, because the callback looks it up
        // by state. Building a URL is also the only time old entries are pruned.
        _pendingAuthRequests[state] = (DateTime.UtcNow.Add(_authRequestExpiry), environment, codeVerifier);
        CleanupExpiredAuthRequests();

        var idpDomain = ExtractDomainFromUserId(email);
        var authorizeEndpoint = CognitoSettings.GetAuthorizeUrl(environment);
        var clientId = CognitoSettings.GetClientId(environment, true);
        var redirectUri = CognitoSettings.GetRedirectUri(environment);

        // Only the email is escaped here. A null idpDomain is interpolated as an empty string.
        return $"{authorizeEndpoint}?client_id={clientId}&response_type={CODE_RESPONSE_TYPE}&scope={PREVIEW_SCOPES}&redirect_uri={redirectUri}&idp_identifier={idpDomain}&state={state}&login_hint={Uri.EscapeDataString(email ?? string.Empty)}&code_challenge={codeChallenge}&code_challenge_method=S256";
    }

    public void ProcessCallback(string callbackUrl)
    {
        // Returns at once. The result arrives later as a messenger message, with a null sender.
        OnCallbackReceived(null, callbackUrl);
    }

    /// <summary>
    /// Success carries the access and refresh tokens, with empty strings in place of nulls. A
    /// validator rejection or any exception becomes a GeneralError failure; in the exception case
    /// the failure carries the exception's message.
    /// </summary>
    private async Task<AuthenticationResponse> LoginWithSSOAsync(string authorizationCode, CognitoEnvironment environment, string codeVerifier)
    {
        try
        {
            _authorizationCode = authorizationCode;
            await ExchangeAuthorizationCodeAsync(environment, codeVerifier);

            var ssoDto = GetAuthenticationResult();
            if (_tokenValidator.ValidateSsoToken(ssoDto) == false)
            {
                return AuthenticationResponse.Failure(AuthResult.GeneralError, SharedStrings.SSOAuthenticationFailed);
            }

            return AuthenticationResponse.Success(ssoDto?.AccessToken ?? string.Empty, ssoDto?.RefreshToken ?? string.Empty, AuthResult.Ok);
        }
        catch (Exception ex)
        {
            return AuthenticationResponse.Failure(AuthResult.GeneralError, ex.Message);
        }
    }

    private SsoAuthenticationResultsDto GetAuthenticationResult()
    {
        return _ssoAuthenticationResultsDto;
    }

    private async Task ExchangeAuthorizationCodeAsync(CognitoEnvironment environment, string codeVerifier)
    {
        // With no code, no request is made, and GetAuthenticationResult returns whatever DTO the
        // field already held.
        if (_authorizationCode == null)
        {
            return;
        }

        // A new client is created for each exchange and disposed when the method ends.
        using var client = new HttpClient();
        var tokenEndpoint = CognitoSettings.GetTokenUrl(environment);
        var clientId = CognitoSettings.GetClientId(environment, true);
        var redirectUri = CognitoSettings.GetRedirectUri(environment);

        // The code_verifier must be the one stored with this state, or the server's S256 check
        // against the earlier challenge fails.
        var formData = new Dictionary<string, string>
        {
            ["grant_type"] = "authorization_code",
            ["code"] = _authorizationCode,
            ["client_id"] = clientId,
            ["redirect_uri"] = redirectUri,
            ["scope"] = PREVIEW_SCOPES,
            ["code_verifier"] = codeVerifier
        };

        using var content = new FormUrlEncodedContent(formData);
        try
        {
            var response = await client.PostAsync(tokenEndpoint, content);

            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException($"SSO token exchange failed: {response.StatusCode}");

            var responseRawContent = await response.Content.ReadAsStringAsync();
            _ssoAuthenticationResultsDto = ExtractTokensFromSsoDto(responseRawContent);
        }
        catch (Exception ex)
        {
            throw new HttpRequestException($"Token exchange error: {ex.Message}", ex);
        }
    }

    private void OnCallbackReceived(object sender, string e)
    {
        // The work is started and not awaited, so the listener's thread is not blocked. The outer
        // catch turns any exception into a failure message instead of leaving it unobserved on the
        // task.
        _ = Task.Run(async () =>
        {
            try
            {
                if (ValidateIdToken(e, out string code, out string state) == false)
                {
                    var failure = AuthenticationResponse.Failure(AuthResult.GeneralError, SharedStrings.SSOAuthenticationFailed);
                    _messenger.Send(new SsoAuthenticationCompletedMessage(failure));
                    return;
                }

                // A missing, unknown, reused or expired state fails here, before any token request
                // is sent.
                var pendingRequest = TryConsumeAuthRequest(state);
                if (pendingRequest.IsEnabled == false)
                {
                    var failure = AuthenticationResponse.Failure(AuthResult.GeneralError, "Unknown or expired authentication request.");
                    _messenger.Send(new SsoAuthenticationCompletedMessage(failure));
                    return;
                }

                // The environment comes from the stored request, not the current session, so the
                // exchange uses the same endpoints as the authorize URL.
                var response = await LoginWithSSOAsync(code, pendingRequest.Environment, pendingRequest.CodeVerifier);
                _messenger.Send(new SsoAuthenticationCompletedMessage(response));
            }
            catch (Exception ex)
            {
                var response = AuthenticationResponse.Failure(AuthResult.GeneralError, ex.Message);
                _messenger.Send(new SsoAuthenticationCompletedMessage(response));
            }
        });
    }
}
