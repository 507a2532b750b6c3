/*
 * Compares lists of validity periods through the validator and hashes them from their
 * time-zone-converted start and end values.
 */
using JaldaTra.Application.Roles;
using JaldaTra.Domain.Users.Validations;

public class ValidityPeriodComparer : IEqualityComparer<List<ValidityPeriod>?>
{
    public bool Equals(List<ValidityPeriod>? x, List<ValidityPeriod>? y)
    {
        if (ReferenceEquals(x, y))
        {
            return true;
        }

        // Both-null is already caught by ReferenceEquals above, so here exactly one side is null.
        if (x == null || y == null)
        {
            return false;
        }

        return ValidityPeriodValidator.AreValidityPeriodsEqual(x, y);
    }


    public int GetHashCode(List<ValidityPeriod> obj)
    {
        int hash = 17;
        // Sorting by start first keeps the hash unchanged when the same periods appear in another
        // order; an empty list hashes to 17.
        foreach (ValidityPeriod? item in obj.OrderBy(i => i.ValidFromConvertedToTimeZone))
        {
            // A missing bound adds 0.
            hash = hash * 23 + (item.ValidFromConvertedToTimeZone?.GetHashCode() ?? 0);
            hash = hash * 23 + (item.ValidToConvertedToTimeZone?.GetHashCode() ?? 0);
        }
        return hash;
    }
}
