using System;

/// <summary>
/// The signed-in user as read from the session's access token; implemented by CurrentUserContext.
/// </summary>
public interface SessionBase
{
    bool IsAdmin();

    bool HasAnyAdminRole(string token);

    string GetEmail();

    Guid GetUserId();

    bool HasRight(string right);

    bool HasAnyRight(string[] rights);
}
