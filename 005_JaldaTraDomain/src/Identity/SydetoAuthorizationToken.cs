/*
 * Mutable holder for an email, an array of rights and a user Guid, with a static Empty that yields
 * a token carrying no identity.
 */
using System;

namespace JaldaTra.Domain.Identity;

public class SydetoAuthorizationToken
{
    private string _email;

    private string[] _userRights;

    private Guid _userId;

    /// <summary>
    /// Builds a new instance on every access, so changing one Empty token never affects another.
    /// </summary>
    public static SydetoAuthorizationToken Empty => new SydetoAuthorizationToken(string.Empty, Array.Empty<string>(), Guid.Empty);

    public string Email
    {
        get
        {
            return _email;
        }
        set
        {
            _email = value;
        }
    }

    public string[] UserRights
    {
        get
        {
            return _userRights;
        }
        set
        {
            _userRights = value;
        }
    }

    public Guid UserId
    {
        get
        {
            return _userId;
        }
        set
        {
            _userId = value;
        }
    }

    public SydetoAuthorizationToken(string email, string[] userRights, Guid userId)
    {
        _email = email;
        // Keeps the caller's array reference, so later changes to that array show through
        // UserRights.
        _userRights = userRights;
        _userId = userId;
    }
}
