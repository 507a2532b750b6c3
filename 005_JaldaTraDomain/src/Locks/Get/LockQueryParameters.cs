/*
 * Builds the query parameters for a lock listing: pagination from the base class, a required view,
 * an optional premise filter and a free-text search. Limits are checked only when ToString
 * serialises the parameters, so an oversized list or search text fails there with an
 * ArgumentException.
 */
using JaldaTra.Domain.Common;
using JaldaTra.Shared;
using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks.Get;
public class LockQueryParameters : PaginationQueryParameters
{
    private readonly LockQueryViewFilter view;
    private List<Guid> premises = new List<Guid>();
    private string search = string.Empty;

    public LockQueryParameters(LockQueryViewFilter view)
    {
        this.view = view;
    }

    public LockQueryViewFilter View => view;

    public List<Guid> Premises
    {
        get => premises;
        init
        {
            premises = value;
        }
    }
    public string Search
    {
        get => search;
        init
        {
            search = value;
        }
    }

    public override string ToString()
    {
        ParametersParser parser = new ParametersParser();

        // Checked before anything is added, so a too-long premise list throws without building any
        // output.
        if (Premises.Count > QueryConstants.MaximumQueryGuidListLength)
        {
            throw new ArgumentException(string.Format(SharedStrings.TooManyItemsSelectedForQueryParameters, QueryConstants.MaximumQueryGuidListLength), nameof(Premises));
        }

        parser.AddParameter(base.ToString());
        parser.AddParameter(nameof(View), View.ToString());

        if (Premises.Count > 0)
        {
            // Premise ids are joined with commas into one prebuilt fragment, so two ids give
            // &premises=id1,id2.
            parser.AddParameter("&premises=" + string.Join(",", Premises));
        }

        // Only null is skipped. The default empty string still passes the length check and is
        // added.
        if (Search != null)
        {
            if (Search.Length > GlobalConstants.MaximumLengthForFreeSearchQueryParameter)
            {
                throw new ArgumentException(string.Format(SharedStrings.SearchTextTooLong, GlobalConstants.MaximumLengthForFreeSearchQueryParameter), nameof(Search));
            }

            parser.AddParameter(nameof(Search), Search);
        }

        return parser.GetParameter();
    }
}
