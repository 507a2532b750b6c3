/*
 * Holds paging and ordering options for a query and turns them into a query string. ToString
 * clamps PageSize into the allowed range first and writes the clamped value back to the property.
 */
namespace JaldaTra.Domain.Common;

using JaldaTra.Shared;

public class PaginationQueryParameters
{
    private int _page = 1;

    public int Page
    {
        get => this._page;
        set => this._page = value;
    }

    /// <summary>
    /// The default is the maximum page size, so a caller that never sets it asks for the largest
    /// allowed page.
    /// </summary>
    private int _pageSize = QueryConstants.MaximumQueryPageSize;

    public int PageSize
    {
        get => this._pageSize;
        set => this._pageSize = value;
    }

    private readonly OrderBy _order;
    public OrderBy Order
    {
        get => this._order;
        init => this._order = value;
    }
    private readonly string _sort = string.Empty;
    public string Sort
    {
        get => this._sort;
        init => this._sort = value;
    }

    public override string ToString()
    {
        // The clamp is done here, not in the setter, so PageSize can hold an out-of-range value
        // until ToString runs. A size above the maximum becomes the maximum.
        if (this.PageSize > QueryConstants.MaximumQueryPageSize)
        {
            this.PageSize = QueryConstants.MaximumQueryPageSize;
        }

        if (this.PageSize < QueryConstants.MinimumQueryPageSize)
        {
            this.PageSize = QueryConstants.MinimumQueryPageSize;
        }

        // Order is written as its enum name in lower case. Page and Sort are written as stored.
        return $"?page={this.Page}&pageSize={this.PageSize}&order={this.Order.ToString().ToLower()}&sort={this.Sort}";
    }
}
