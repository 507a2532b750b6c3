/*
 * Decides whether two AccessTime values match on their seven day members and their start and end
 * times. It hashes those same nine members, so instances it calls equal get equal hashes, as sets,
 * dictionaries and Distinct require.
 */
using System.Collections.Generic;
using JaldaTra.Domain.Common;

/// <summary>
/// Compares two AccessTime instances by their properties, ignoring the ID.
/// </summary>
class AccessTimeComparer : IEqualityComparer<AccessTime>
{
    public bool Equals(AccessTime? x, AccessTime? y)
    {
        // The same reference, including both being null, counts as equal before any member is
        // read.
        if (ReferenceEquals(x, y))
            return true;

        if (x is null || y is null)
            return false;

        // An instance of a derived type never equals a base instance, even when every compared
        // member matches.
        if (x.GetType() != y.GetType())
            return false;

        return x.Sun == y.Sun &&
               x.Mon == y.Mon &&
               x.Tue == y.Tue &&
               x.Wed == y.Wed &&
               x.Thu == y.Thu &&
               x.Fri == y.Fri &&
               x.Sat == y.Sat &&
               x.StartTime == y.StartTime &&
               x.EndTime == y.EndTime;
    }

    public int GetHashCode(AccessTime obj)
    {
        // unchecked lets the multiply-and-xor chain wrap on overflow instead of throwing.
        unchecked
        {
            int hash = obj.EndTime.GetHashCode();
            hash = (hash * 397) ^ obj.Fri.GetHashCode();
            hash = (hash * 397) ^ obj.Mon.GetHashCode();
            hash = (hash * 397) ^ obj.Sat.GetHashCode();
            hash = (hash * 397) ^ obj.StartTime.GetHashCode();
            hash = (hash * 397) ^ obj.Sun.GetHashCode();
            hash = (hash * 397) ^ obj.Thu.GetHashCode();
            hash = (hash * 397) ^ obj.Tue.GetHashCode();
            hash = (hash * 397) ^ obj.Wed.GetHashCode();
            return hash;
        }
    }
}
