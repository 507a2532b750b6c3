public static class EnumerableExtensions
{
    /// <summary>
    /// Identifies Rules that are present in the current set but absent from the additions.
    /// </summary>
    public static IEnumerable<TRule> ExceptWithout<TRule>(
        this IEnumerable<TRule> currentRules,
        IEnumerable<TRule> additions,
        TRule prototype)
    {
        // Except also drops duplicates, and the prototype is kept in the result because it is
        // first removed from the additions.
        return currentRules
            .Except(additions.Except([prototype]));
    }

    /// <summary>
    /// Finds the first value, starting at <paramref name="cnt"/>, that the sorted values do not hold.
    /// </summary>
    /// <param name="vals"> enumerable values </param>
    /// <param name="cnt"> value to start the search from </param>
    public static int FindSortedPosition(this IEnumerable<int> vals, int cnt)
    {
        // Sorts a copy, leaving the caller's sequence unsorted.
        var ordVals = vals.ToList();
        ordVals.Sort();

        var hi = cnt;

        foreach (var tick in ordVals)
        {
            if (tick > hi)
                return hi;

            // Values below hi, repeats included, are skipped. Example: {3,1,2,5} from 1 gives 4.
            if (tick == hi)
                hi++;
        }

        return hi;
    }

    /// <summary>
    ///     Validates if two sequences, regardless of order, contain different values.
    /// </summary>
    public static bool SetsDiffer<T>(IEnumerable<T> sequence, IEnumerable<T> comparable)
        where T : IEquatable<T>, IComparable<T>
    {
        // Returns true when the sorted sequences differ.
        return !sequence.OrderBy(x => x).SequenceEqual(comparable.OrderBy(x => x));
    }
}
