using JaldaTra.Domain.Users.Get;

namespace dalbeNia.wpf.IxneZo.Users;

/// <summary>
/// A data carrier object for a user to be displayed in a shortened
/// <see cref="UsersView">list</see>.
/// </summary>
internal sealed class UserData
{
    /// <summary>
    /// Holds only display names, with nothing linking back to premise or role records.
    /// </summary>
    public IEnumerable<string> PremiseNames { get; set; }

    public IEnumerable<string> RoleNames { get; set; }

    public UserDto User { get; set; }

    public bool IsAdmin { get; set; }
}
