/*
 * Treats data entities as equal when their Id values match and their Names match by ordinal,
 * case-sensitive comparison.
 */
using JaldaTra.Application.Common;

public sealed class DataEntityComparer : IEqualityComparer<IDataEntity>
{
    public static readonly DataEntityComparer Instance = new();

    public bool Equals(IDataEntity? x, IDataEntity? y)
    {
        if (ReferenceEquals(x, y)) return true;
        if (x is null || y is null) return false;
        return x.Id.Equals(y.Id) && string.Equals(x.Name, y.Name, StringComparison.Ordinal);
    }

    public int GetHashCode(IDataEntity obj)
    {
        ArgumentNullException.ThrowIfNull(obj);
        // Hashes the same two fields that Equals compares, so entities it matches get equal
        // hashes.
        return HashCode.Combine(obj.Id, obj.Name);
    }
}
