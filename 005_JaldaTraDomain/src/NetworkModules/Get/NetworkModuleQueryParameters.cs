namespace JaldaTra.Domain.NetworkModules.Get;

using JaldaTra.Domain.Common;
using JaldaTra.Shared;

/// <summary>
/// Represents parameters for querying network modules, including support for text-based searching and pagination.
/// </summary>
public class NetworkModuleQueryParameters : PaginationQueryParameters
{
    /// <summary>
    /// Gets the free-text search term used to filter network modules.
    /// </summary>
    public string Search
    {
        get => field;
        init => field = value;
    } = string.Empty;

    /// <summary>
    /// Returns a string that represents the current object, including any additional information defined in the derived class.
    /// </summary>
    public override string ToString()
    {
        var parametersParser = new ParametersParser();
        parametersParser.AddParameter(base.ToString());

        // Search starts empty, but init can set it to null. Null leaves the term out, while an
        // empty string passes the check and is still added.
        if (this.Search is not null)
        {
            // The length limit is enforced only here, so an over-long term is accepted at
            // construction and throws when the query string is built.
            if (this.Search.Length > GlobalConstants.MaximumLengthForFreeSearchQueryParameter)
            {
                throw new ArgumentException(string.Format(SharedStrings.SearchTextTooLong, GlobalConstants.MaximumLengthForFreeSearchQueryParameter), nameof(this.Search));
            }

            parametersParser.AddParameter(nameof(this.Search), this.Search);
        }

        return parametersParser.GetParameter();
    }
}
