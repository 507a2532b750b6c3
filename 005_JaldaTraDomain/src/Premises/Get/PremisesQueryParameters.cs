/*
 * Turns pagination settings plus optional premise filters into one parameter string, leaving out
 * any filter that is null.
 */
using JaldaTra.Domain.Common;

namespace JaldaTra.Domain.Premises.Get;
public class PremisesQueryParameters: PaginationQueryParameters
{
    public bool? InUse { get; set; }
    public string[]? Allowed { get; set; }
    public string? Search { get; set; }
    public bool? IsPrivate { get; set; }

    public override string ToString()
    {
        var parser = new ParametersParser();
        // Starts from the pagination parameters rendered by the base class.
        parser.AddParameter(base.ToString());
        // This key is a literal lower-case name, while the other filters use nameof and so keep
        // PascalCase keys such as IsPrivate.
        if (InUse.HasValue)
            parser.AddParameter("inUse", InUse.Value);
        // The cast to IList<string> selects the list overload of AddParameter.
        if (Allowed != null)
            parser.AddParameter(nameof(Allowed), (IList<string>)Allowed);
        if (IsPrivate.HasValue)
            parser.AddParameter(nameof(IsPrivate), IsPrivate.Value);
        // Only null is skipped, so an empty search string is still added.
        if (Search != null)
            parser.AddParameter(nameof(Search), Search);
        return parser.GetParameter();
    }
}
