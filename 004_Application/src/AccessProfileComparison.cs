using JaldaTra.Shared.Users;

/// <summary>
/// Equivalence checks for AccessProfile objects.
/// </summary>
public static class AccessProfileComparison
{
    /// <summary>
    /// Determines whether the specified AccessProfile objects are equivalent.
    /// </summary>
    /// <param name="o1">First AccessProfile object.</param>
    /// <param name="o2">Second AccessProfile object.</param>
    /// <returns>True if the objects are equivalent; otherwise, false.</returns>
    public static bool AreEquivalent(AccessProfile o1, AccessProfile o2)
    {
        // Name and code match ignoring case, using ordinal rules. Rights and group ids are
        // compared as sets by SetsDiffer. ToList enumerates each sequence once before that
        // comparison.
        return string.Equals(o1.GetName(), o2.GetName(), StringComparison.OrdinalIgnoreCase)
            && string.Equals(o1.GetCode(), o2.GetCode(), StringComparison.OrdinalIgnoreCase)
            && AreEqual(o1.GetRights().ToList(), o2.GetRights().ToList())
            && AreEqual(o1.GetGroupIds().ToList(), o2.GetGroupIds().ToList());
    }

    private static bool AreEqual(ICollection<AdminRight> o1, ICollection<AdminRight> o2)
    {
        return !EnumerableExtensions.SetsDiffer(o1, o2);
    }

    private static bool AreEqual(ICollection<Guid> o1, ICollection<Guid> o2)
    {
        return !EnumerableExtensions.SetsDiffer(o1, o2);
    }
}

/// <summary>
/// Equality comparer for AdminRight objects.
/// </summary>
internal class AdminRightComparer : IEqualityComparer<AdminRight>
{
    /// <summary>
    /// Determines whether the specified AdminRight objects are equal.
    /// </summary>
    /// <param name="x">First AdminRight object.</param>
    /// <param name="y">Second AdminRight object.</param>
    /// <returns>True if the objects are equal; otherwise, false.</returns>
    public bool Equals(AdminRight? x, AdminRight? y)
    {
        // This is a reference check, so it also returns true when both are null.
        if (x == y)
            return true;

        if (x == null || y == null)
            return false;

        // A subclass never equals its base type, even when the names are the same.
        if (x.GetType() != y.GetType())
            return false;

        // Names are compared case-sensitively, by ordinal rules.
        return x.Name == y.Name;
    }

    /// <summary>
    /// Calculates the hash code for the specified AdminRight object.
    /// </summary>
    /// <param name="obj">The AdminRight object.</param>
    /// <returns>The hash code for the object.</returns>
    public int GetHashCode(AdminRight obj)
    {
        // Only Name is hashed, matching Equals, so equal rights share a hash.
        return obj.Name.GetHashCode();
    }
}
