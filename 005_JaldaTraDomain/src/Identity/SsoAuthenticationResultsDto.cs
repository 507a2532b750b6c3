/*
 * Carries the tokens and expiry from a single sign-on authentication, each value set only during
 * initialization.
 */
namespace JaldaTra.Domain.Identity;

public class SsoAuthenticationResultsDto
{
    public string RefreshToken { get; init; }
    public string AccessToken { get; init; }
    public string? IdToken { get; init; }
    public int ExpiresIn { get; init; }
    public string? TokenType { get; init; }
}
