using System;
using JaldaTra.Domain.Identity;
using Microsoft.IdentityModel.JsonWebTokens;

/// <summary>
/// Checks the tokens that the SSO code exchange returned: an access token is required, and every
/// token given must be a well-formed JWT that has not expired.
/// </summary>
public class TokenValidator
{
    public bool ValidateSsoToken(SsoAuthenticationResultsDto? dto)
    {
        if (dto is null || string.IsNullOrEmpty(dto.AccessToken))
        {
            return false;
        }
        return IsCurrent(dto.AccessToken) && (string.IsNullOrEmpty(dto.IdToken) || IsCurrent(dto.IdToken));
    }

    static bool IsCurrent(string token)
    {
        var handler = new JsonWebTokenHandler();
        if (!handler.CanReadToken(token))
        {
            return false;
        }
        return handler.ReadJsonWebToken(token).ValidTo > DateTime.UtcNow;
    }
}
