/*
 * Turns the selected lock ids into a query string, returning empty when there are none and
 * throwing when there are more than the shared limit.
 */
namespace JaldaTra.Domain.Locks.Get;
using System.Text;
using Shared;

public class LockBlocklistQueryParameters
{
    private List<Guid> _lockIds = [];

    public List<Guid> LockIds
    {
        get { return _lockIds; }
        set { _lockIds = value; }
    }

    public override string ToString()
    {
        if (LockIds.Count <= 0)
        {
            return string.Empty;
        }
        
        switch (LockIds.Count)
        {
            // Above the limit it throws an ArgumentException naming LockIds, with the limit
            // formatted into the message.
            case > QueryConstants.MaximumQueryGuidListLength:
                throw new ArgumentException(
                    string.Format(
                        SharedStrings.TooManyItemsSelectedForQueryParameters,
                        QueryConstants.MaximumQueryGuidListLength
                    ),
                    nameof(LockIds)
                );
            default:
            {
                StringBuilder query = new();
                // Each Guid is written in its default hyphenated form and joined by commas, so two
                // ids give ?locks=id1,id2.
                query.Append($"?locks={string.Join(",", LockIds)}");

                return query.ToString();
            }
        }
    }
}
