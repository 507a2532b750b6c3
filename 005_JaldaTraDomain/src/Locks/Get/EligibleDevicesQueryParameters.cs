/*
 * Builds the query string for an eligible-device lookup by adding an optional Search term after
 * the inherited pagination parameters.
 */
namespace JaldaTra.Domain.Locks.Get;

using Common;

public class EligibleDevicesQueryParameters : PaginationQueryParameters
{
    private string? _search;

    public string? Search
    {
        get => _search;
        set => _search = value;
    }

    public override string ToString()
    {
        ParametersParser parser = new();
        parser.AddParameter(base.ToString());
        
        // A null or empty search adds nothing, so the result is just the pagination parameters.
        if (string.IsNullOrEmpty(Search))
        {
            return parser.GetParameter();
        }

        parser.AddParameter("Search", Search);

        return parser.GetParameter();
    }
}
