/*
 * Wraps a right name and bases ordering, equality and hashing on that name alone, so rights can be
 * sorted or kept in sets and dictionaries.
 */
namespace JaldaTra.Shared.Users;

public sealed class AdminRight(string name) : IEquatable<AdminRight>, IComparable<AdminRight>
{
    public string Name { get; set; } = name;

    public int CompareTo(AdminRight? other)
    {
        // A null right sorts before any existing one.
        if (other == null)
        {
            return 1;
        }

        return string.Compare(Name, other.Name, StringComparison.Ordinal);
    }

    public bool Equals(AdminRight? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (other == null)
        {
            return false;
        }

        // The default string equality is ordinal, so it agrees with the ordinal order used by
        // CompareTo.
        return Name.Equals(other.Name);
    }

    public override int GetHashCode()
    {
        return Name.GetHashCode();
    }
}
