/*
 * Holds the four token strings from a completed sign-in, all set through the constructor and still
 * settable afterwards. ExpiresIn is kept as a string.
 */
namespace JaldaTra.Infrastructure.Authentication.Models;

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
