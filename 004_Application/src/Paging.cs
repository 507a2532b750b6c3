/// <summary>
/// Holds page and page size read-only, without validating either value.
/// </summary>
public class Paging(int page, int pageSize)
{
    public int Page { get; } = page;

    public int PageSize { get; } = pageSize;
}
