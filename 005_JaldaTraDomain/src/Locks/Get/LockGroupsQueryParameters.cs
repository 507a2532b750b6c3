/*
 * Pagination query parameters for lock groups with a required view filter. ToString writes the
 * base pagination parameters first and then the view, both through a single ParametersParser whose
 * result is returned.
 */
using JaldaTra.Domain.Common;
using JaldaTra.Shared.Locks;

namespace JaldaTra.Domain.Locks.Get;
public class LockGroupsQueryParameters : PaginationQueryParameters
{
    private readonly LockQueryViewFilter view;

    public LockGroupsQueryParameters(LockQueryViewFilter view)
    {
        View = view;
    }

    public LockQueryViewFilter View
    {
        get => view;
        init
        {
            view = value;
        }
    }

    public override string ToString()
    {
        ParametersParser parser = new ParametersParser();
        parser.AddParameter(base.ToString());
        parser.AddParameter(nameof(View), View.ToString());
        return parser.GetParameter();
    }
}
