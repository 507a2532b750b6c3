namespace JaldaTra.Domain.Users;

/// <summary>
/// Constructs an SydetoAuthenticationTokenResponse with the specified authorization token.
/// </summary>
/// <param name="authorizationToken">The authorization token to associate with this response.</param>
public class SydetoAuthenticationTokenResponse(string authorizationToken)
{
    /// <summary>
    /// The token is set once at construction; with no setter, AuthorizationToken cannot change
    /// afterwards.
    /// </summary>
    private readonly string _authorizationToken = authorizationToken;

    /// <summary>
    /// Gets the authorization token used for authenticating requests.
    /// </summary>
    public string AuthorizationToken
    {
        get { return _authorizationToken; }
    }
}
