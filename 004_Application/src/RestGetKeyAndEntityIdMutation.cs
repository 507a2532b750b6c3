using JaldaTra.Domain.Common;
using JaldaTra.Domain.Common.Exceptions;
using System;
using System.Linq;
using System.Threading.Tasks;

/// <summary>
///    Retrieves a persisted entity from the given getter function and invokes an optional process with its
///    identifiers. Intended for key programming operations.
/// </summary>
public class RestGetKeyAndEntityIdMutation : IExecutableItem
{

    private readonly Func<Task<PersistedEntity>> _restGetter;
    private readonly int _delaySeconds;
    private readonly Action<TraceContext> _process;
    private readonly Guid _groupId;
    /// <summary>
    /// Holds the entityId constructor argument, or Guid.Empty when the caller has none.
    /// </summary>
    private readonly Guid _entityGroupId;

    /// <summary>
    ///    Initializes a new instance of the <see cref="RestGetKeyAndEntityIdMutation"/> class.
    /// </summary>
    /// <param name="restGetter">A function to retrieve the entity.</param>
    /// <param name="groupId">The group identifier.</param>
    /// <param name="entityId">The entity identifier. Guid.Empty if not applicable.</param>
    /// <param name="process">An optional action to process the retrieved key and entity identifiers.</param>
    /// <param name="delaySeconds">The optional number of seconds to delay after reading key ID. Defaults to 0.</param>
    public RestGetKeyAndEntityIdMutation(
        Func<Task<PersistedEntity>> restGetter,
        Guid groupId,
        Guid entityId,
        Action<TraceContext> process,
        int delaySeconds = 0)
    {
        _restGetter = restGetter;
        _process = process;
        _groupId = groupId;
        _entityGroupId = entityId;
        _delaySeconds = delaySeconds;
    }

    /// <summary>
    /// Asynchronously retrieves an entity using the configured getter function and processes it if required.
    /// </summary>
    /// <remarks>If the underlying getter function throws a rest exception, the returned mutation
    /// result will indicate failure and include details about the rest error. Otherwise, the mutation is
    /// considered successful if no exceptions are thrown.</remarks>
    /// <returns>A task that represents the asynchronous operation. The task result contains a mutation result indicating
    /// whether the operation was successful or failed due to a rest error.</returns>
    public async Task<ErrorReport> ExecuteTask()
    {
        // Only rest exceptions become reports here. Programming exceptions propagate, unlike in
        // DelayedAction.
        try
        {
            var entity = await _restGetter();

            if (_process != null)
            {
                // The TraceContext is built fresh on each run. Trace id is the entity Id, span id
                // is the group id, parent id is the entity's KeyId, and session id is the entity
                // id argument.
                TraceContext id = new TraceContext();
                id.TraceId = entity.Id;
                id.SpanId = _groupId;
                id.ParentId = entity.KeyId;
                id.SessionId = _entityGroupId;
                // Process runs before the delay. Exceptions it throws are not caught here unless
                // they are IxneZoRestException.
                _process(id);
            }

            // The wait follows the read, so the report returns only after it, e.g. 2 becomes 2000
            // ms; zero or negative values skip it.
            if (_delaySeconds > 0)
                await Task.Delay(_delaySeconds * 1000);

            // Success carries the retrieved entity's Id with an empty message.
            return ErrorReport.CreateWithId(string.Empty, entity.Id);
        }
        catch (IxneZoRestException restEx)
        {
            return ErrorReport.FromRestException(restEx);
        }
    }
}
