/*
 * Adds a blocklist id filter to pagination query parameters and renders everything as one query
 * string.
 */
using JaldaTra.Domain.Common;
using JaldaTra.Shared;
using System.Text;

namespace JaldaTra.Domain.Blocklists.Get
{
    public class BlocklistQueryParameters : PaginationQueryParameters
    {
        public List<Guid> BlocklistIds { get; set; } = new();

        public override string ToString()
        {
            // Throws before building anything when more ids than the shared maximum are selected.
            if (BlocklistIds.Count > QueryConstants.MaximumQueryGuidListLength) throw new ArgumentException(string.Format(SharedStrings.TooManyItemsSelectedForQueryParameters, QueryConstants.MaximumQueryGuidListLength), nameof(BlocklistIds));

            StringBuilder builder = new StringBuilder();

            // An empty list adds nothing; two ids a and b append "&ids=a,b" after the pagination
            // part.
            if (BlocklistIds.Count > 0) builder.Append($"&ids={string.Join(",", BlocklistIds)}");

            return $"{base.ToString()}{builder}";
        }
    }
}
