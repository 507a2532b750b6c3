/*
 * Pairs a user with a role and bases equality only on user id and name, so the role never affects
 * comparison.
 */
using JaldaTra.Shared.Roles;

public class RoleAssignment : IEquatable<RoleAssignment>
{
    private readonly Guid userId;
    private readonly string userName;
    private readonly RoleType role;

    [NonSerialized]
    internal string comment;

    public RoleAssignment(Guid userId, string userName, RoleType role) {
        this.userId = userId;
        this.userName = userName;
        this.role = role;
    }

    public Guid GetUserId() => this.userId;

    public string GetUserName() => this.userName;

    public RoleType GetRole() => this.role;

    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // Requires an exact runtime type match, so a subclass instance never equals a base
        // instance.
        if (obj.GetType() != GetType())
            return false;

        return Equals((RoleAssignment)obj);
    }

    /// <summary>
    /// Consistent with Equals, since equal assignments always share a user id.
    /// </summary>
    public override int GetHashCode() => GetUserId().GetHashCode();

    public bool Equals(RoleAssignment? other)
    {
        if (other is null)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        if (!GetUserId().Equals(other.GetUserId()))
            return false;

        return GetUserName() == other.GetUserName();
    }
}
