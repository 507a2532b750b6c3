/*
 * Carries the access, refresh and id tokens and the expiry from a verified sign-in;
 * AuthenticationService builds it from the repository result.
 */
namespace JaldaTra.Infrastructure.Services;

public class AuthenticationResult
{
    public AuthenticationResult(string accessToken, string refreshToken, string idToken, string expiresIn)
    {
        AccessToken = accessToken;
        RefreshToken = refreshToken;
        IdToken = idToken;
        ExpiresIn = expiresIn;
    }

    public string AccessToken { get; set; }

    public string RefreshToken { get; set; }

    public string IdToken { get; set; }

    public string ExpiresIn { get; set; }
}
