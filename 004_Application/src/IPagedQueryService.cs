/*
 * Adds search-and-order paging with a page size to IPageReader.
 */
using JaldaTra.Shared;

public interface IPagedQueryService<T> : IPageReader<T>
{
    Task<T> QueryPage(string searchTerm, int pageSize, OrderBy orderBy);
}
