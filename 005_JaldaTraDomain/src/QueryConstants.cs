namespace JaldaTra.Domain;

/// <summary>
/// Provides constants that limit the size of query pages and query parameter lists.
/// </summary>
public static class QueryConstants
{
    /// <summary>
    /// Gets the minimum page size for paged queries.
    /// </summary>
    public static readonly int MinimumQueryPageSize = 20;

    /// <summary>
    /// Gets the maximum page size for paged queries.
    /// </summary>
    public static readonly int MaximumQueryPageSize = 1000;

    /// <summary>
    /// Gets the maximum page size for paged queries made by the role service.
    /// </summary>
    public static readonly int RoleServiceMaximumQueryPageSize = 100;

    /// <summary>
    /// Gets the maximum number of identifiers allowed in a query's identifier list.
    /// </summary>
    public const int MaximumQueryGuidListLength = 50;
}
