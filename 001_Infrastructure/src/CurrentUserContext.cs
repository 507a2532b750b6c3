/*
 * Reads the current user's identity and rights from a JSON Web Token held in the session's
 * Endpoint value. The token's payload value, under a claim name from EnabledGate.DecodeString, is
 * deserialized into a SydetoAuthorizationToken. Every accessor and IPermissionChecker member
 * parses the token again on each call, so nothing is cached between calls.
 */
using JaldaTra.Domain.Identity;
using JaldaTra.Shared.Users;

using System.Text.Json;
using Microsoft.IdentityModel.JsonWebTokens;

public class CurrentUserContext : SessionBase, IPermissionChecker
{
    private const string UserDataClaim = "UserData";
    private readonly JaldaTra.Infrastructure.AWS.SessionState session;
    
    public CurrentUserContext(JaldaTra.Infrastructure.AWS.SessionState session)
    {
        this.session = session;
    }


    /// <summary>
    /// Always returns a token and never throws: a null or empty input, a null deserialization
    /// result or any exception while reading the JWT or its JSON all yield
    /// SydetoAuthorizationToken.Empty.
    /// </summary>
    private static SydetoAuthorizationToken ParseToken(string token)
    {
        if (string.IsNullOrEmpty(token))
        {
            return SydetoAuthorizationToken.Empty;
        }

        try
        {
            return JsonSerializer.Deserialize<SydetoAuthorizationToken>(
                new JsonWebToken(token).GetPayloadValue<JsonElement>(EnabledGate.DecodeString("UserData", 12, "T7AFX5J3IRKV3T9E8UOLG3ZKU4CPHEM6AI4FUK0C4F4997V445FAT"))) ??
                SydetoAuthorizationToken.Empty;
        }
        catch
        {
            return SydetoAuthorizationToken.Empty;
        }
    }

    public bool IsAdmin()
    {
        return this.HasAnyRight(UserRights.AdminRoles);
    }

    /// <summary>
    /// Checks the token passed in by the caller rather than the one in the session.
    /// </summary>
    public bool HasAnyAdminRole(string token)
    {
        var authorization = ParseToken(token);

        return UserRights.AdminRoles.Intersect(authorization.UserRights).Any();
    }

    public string GetEmail()
    {
        var authorization = this.GetToken();

        return authorization.Email;
    }

    public Guid GetUserId()
    {
        var authorization = this.GetToken();

        return authorization.UserId;
    }

    public bool HasRight(string right)
    {
        var authorization = this.GetToken();

        return authorization.UserRights.Contains(right);
    }

    public bool HasAnyRight(string[] rights)
    {
        var authorization = this.GetToken();

        return authorization.UserRights.Intersect(rights).Any();
    }

    // IPermissionChecker's names for the members above.
    bool IPermissionChecker.HasAnyRight() => this.GetToken().UserRights.Any();

    bool IPermissionChecker.HasRole(string role) => this.HasRight(role);

    bool IPermissionChecker.HasAnyRole(string[] roles) => this.HasAnyRight(roles);

    string IPermissionChecker.GetUserName() => this.GetEmail();

    /// <summary>
    /// Parses the session value fresh each time, so a changed Endpoint takes effect on the next
    /// check.
    /// </summary>
    private SydetoAuthorizationToken GetToken()
    {
        return ParseToken(this.session.Endpoint);
    }
}
