/*
 * Holds the filters for an audit trail query and turns them into a parameter string through
 * ToString. The filters are the lock list, a date range, a result limit, event types, an ordering
 * and a continuation token. The lock list is fixed at construction. From, To and NextToken can be
 * changed afterwards, while Limit, Types and Order can only be set during initialization. ToString
 * first checks the lock count against the allowed maximum, then passes each value to a
 * ParametersParser.
 */
using JaldaTra.Domain.AuditLogs.Get;
using JaldaTra.Domain.Common;
using JaldaTra.Shared;
using JaldaTra.Shared.AuditLogs;
using System;
using System.Collections.Generic;
using System.Linq;
namespace JaldaTra.Domain.AuditLogs.Get;
public class AuditTrailsQueryParameters
{
    private readonly List<string> _locks;
    private DateTime? _from;
    private DateTime? _to;
    private readonly int? _limit;
    private readonly List<AuditTrailLogEntryEventType>? _types;
    private readonly OrderBy? _orderBy;
    private string? _nextToken;
    public AuditTrailsQueryParameters(List<string> locks) => _locks = locks;
    public List<string> Locks => _locks;
    public DateTime? From { get => _from; set => _from = value; }
    public DateTime? To { get => _to; set => _to = value; }
    public int? Limit { get => _limit; init => _limit = value; }
    public List<AuditTrailLogEntryEventType>? Types { get => _types; init => _types = value; }
    public OrderBy? Order { get => _orderBy; init => _orderBy = value; }
    public string? NextToken { get => _nextToken; set => _nextToken = value; }

    public override string ToString()
    {
        var parser = new ParametersParser();
        int? numberOfLocks = _locks?.Count;
        int maxLocks = QueryConstants.MaximumQueryGuidListLength;
        // When _locks is null, numberOfLocks is null and the lifted comparison is false, so
        // nothing is thrown. A count exactly equal to the maximum also passes.
        if (numberOfLocks > maxLocks)
        {
            throw new ArgumentException(
                string.Format(SharedStrings.TooManyItemsSelectedForQueryParameters, QueryConstants.MaximumQueryGuidListLength),
                nameof(Locks)
            );
        }
        // Locks is always added, while each value below is added only when it has been set.
        parser.AddParameter(nameof(Locks), Locks);
        if (_from is not null)
            parser.AddParameter(nameof(From), _from.Value);
        if (_to is not null)
            parser.AddParameter(nameof(To), _to.Value);
        if (_limit.HasValue)
            parser.AddParameter(nameof(Limit), _limit.Value);

        if (_types is not null)
            parser.AddParameter(nameof(Types), _types.Select(t => t.ToString()).ToList());
        if (_orderBy is not null)
            parser.AddParameter(nameof(Order), _orderBy.Value.ToString());
        if (_nextToken is not null)
            parser.AddParameter(nameof(NextToken), _nextToken);

        // The parser builds the final string from every parameter added above.
        return parser.GetParameter();
    }
}
