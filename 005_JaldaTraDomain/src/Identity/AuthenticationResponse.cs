namespace JaldaTra.Domain.Identity;

/// <summary>
/// Represents the response from an authentication operation, including tokens and status.
/// </summary>
public class AuthenticationResponse
{
    private readonly string _accessToken;
    /// <summary>
    /// IsSuccessful is true only for AuthResult.Ok. The Success factories accept any result, so a
    /// Success built with another result still reports false.
    /// </summary>
    private readonly AuthResult _authResult;
    /// <summary>
    /// Unlike the other fields this one is writable, so a challenge can be attached or replaced
    /// after the response is built.
    /// </summary>
    private MfaChallenge? _challenge;
    private readonly string _error;
    private readonly string _refreshToken;

    
    /// <summary>
    /// Initializes a new instance of the <see cref="AuthenticationResponse"/> class with the specified outcome.
    /// </summary>
    /// <param name="accessToken">The access token.</param>
    /// <param name="refreshToken">The refresh token</param>
    /// <param name="authResult">The authentication result.</param>
    /// <param name="mfaChallenge">OPTIONAL The first MFA challenge, which may or may not be the actual one</param>
    /// <param name="error">Optional error message if the authentication is unsuccessful.</param>
    private AuthenticationResponse(string accessToken, string refreshToken, AuthResult authResult,
        MfaChallenge? mfaChallenge = null, string? error = null)
    {
        _accessToken = accessToken;
        _authResult = authResult;
        // Turning a null error into an empty string keeps Error non-null for every factory, so
        // callers can test its length without a null check.
        _error = error ?? string.Empty;
        _refreshToken = refreshToken;
        Challenge = mfaChallenge;
    }

    /// <summary>
    /// Gets the access token.
    /// </summary>
    public string AccessToken => _accessToken;

    /// <summary>
    /// Gets the authentication result.
    /// </summary>
    /// <value>
    /// Represents an enumerated result of the authentication process.
    /// </value>
    public AuthResult AuthResult => _authResult;

    public MfaChallenge? Challenge
    {
        get { return _challenge; }
        set { _challenge = value; }
    }

    /// <summary>
    /// Gets the error message, if any, associated with an unsuccessful authentication attempt.
    /// </summary>
    public string Error => _error;

    /// <summary>
    /// Gets a value indicating whether the authentication was successful.
    /// </summary>
    /// <value>
    /// <c>true</c> if the authentication result is <see cref="AuthResult.Ok"/>; otherwise, <c>false</c>.
    /// </value>
    public bool IsSuccessful => AuthResult == AuthResult.Ok;

    /// <summary>
    /// Every factory except Success with tokens and MfaSetupRequired stores an empty string here.
    /// Those pass their argument through, MfaSetupRequired turning null into an empty string.
    /// </summary>
    public string RefreshToken => _refreshToken;

    /// <summary>
    /// Creates a successful authentication response.
    /// </summary>
    /// <param name="accessToken">The access token.</param>
    /// <param name="refreshToken">The refresh token</param>
    /// <param name="authResult">The authentication result.</param>
    /// <returns>A successful <see cref="AuthenticationResponse"/> instance.</returns>
    public static AuthenticationResponse Success(string accessToken, string refreshToken, AuthResult authResult) =>
        new(accessToken, refreshToken, authResult);

    /// <summary>
    /// Creates a successful authentication response without tokens for MFA challenge scenarios.
    /// </summary>
    /// <param name="authResult">The authentication result (typically MfaChallengeReceived).</param>
    /// <returns>A successful <see cref="AuthenticationResponse"/> instance without tokens.</returns>
    public static AuthenticationResponse Success(AuthResult authResult) =>
        new(string.Empty, string.Empty, authResult);
    /// <summary>
    /// Creates a failed authentication response.
    /// </summary>
    /// <param name="authResult">The authentication result.</param>
    /// <param name="error">The error message associated with the failure.</param>
    /// <returns>A failed <see cref="AuthenticationResponse"/> instance.</returns>
    public static AuthenticationResponse Failure(AuthResult authResult, string error) =>
        new(string.Empty, string.Empty, authResult, null, error);

    /// <summary>
    /// Creates an authentication response indicating an MFA challenge is required.
    /// </summary>
    /// <param name="authResult">The authentication result indicating MFA is required.</param>
    /// <param name="mfaChallenge">The MFA challenge details including session, parameters, and name.</param>
    /// <returns>An <see cref="AuthenticationResponse"/> instance with MFA challenge information.</returns>
    public static AuthenticationResponse ChallengeRequired(
        AuthResult authResult,
        MfaChallenge? mfaChallenge) =>
        new(string.Empty, string.Empty, authResult, mfaChallenge);
    public static AuthenticationResponse MfaSetupRequired(string? authenticationResultAccessToken, string? authenticationResultRefreshToken, AuthResult authResult) =>
        new(authenticationResultAccessToken ?? string.Empty, authenticationResultRefreshToken ?? string.Empty, authResult);


    /// <summary>
    /// Reports only whether each token is empty, so printing or logging this object never writes
    /// token values. The challenge is not included.
    /// </summary>
    public override string ToString()
    {
        var stringBuilder = new System.Text.StringBuilder();
        stringBuilder.AppendLine($"Error: {Error}");
        stringBuilder.AppendLine($"AuthResult: {AuthResult}");
        stringBuilder.AppendLine($"RefreshToken is null or empty: {string.IsNullOrEmpty(RefreshToken)}");
        stringBuilder.AppendLine($"AccessToken is null or empty: {string.IsNullOrEmpty(AccessToken)}");
        return stringBuilder.ToString();
    }
}
