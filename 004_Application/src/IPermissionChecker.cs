public interface IPermissionChecker
{
    bool HasAnyRight();
    bool HasRight(string right);
    bool HasRole(string role);
    /// <summary>
    /// Takes an array of roles, while HasRole checks a single role.
    /// </summary>
    bool HasAnyRole(string[] roles);
    Guid GetUserId();
    string GetUserName();
    /// <summary>
    /// Reads the rights from the given token rather than from the current session.
    /// </summary>
    bool HasAnyAdminRole(string token);
}
