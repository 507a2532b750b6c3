using JaldaTra.Domain.Common;
using JaldaTra.Domain.Common.Exceptions;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

/// <summary>
/// Represents a named sequence of Rest operations.
/// </summary>
public class Workflow : IItemCollection
{
    public bool IsVisible { get; }
    private readonly bool _continueUponFail;
    private string _name;
    /// <summary>
    /// Steps are kept in the order they were added, and Items exposes this same list.
    /// </summary>
    private readonly List<IExecutableItem> _steps = new();

    public Workflow(string name, bool whenEmpty, bool continueUponFail = false)
    {
        Title = name;
        // The whenEmpty argument is stored as IsVisible.
        IsVisible = whenEmpty;
        _continueUponFail = continueUponFail;
    }

    #region Interface implementation ------------------------------------------------------------------------------------

    /// <summary>
    /// IsSelectable reports the continueUponFail flag given to the constructor.
    /// </summary>
    public bool IsSelectable => _continueUponFail;

    public IEnumerable<IExecutableItem> Items => _steps;

    public string Title
    {
        get => _name;
        set => _name = value;
    }


    #endregion Interface



    /// <summary>
    /// Adds an asynchronous Rest rest mutation that retrieves an entity and optionally processes its identifiers.
    /// </summary>
    /// <remarks>Use this method to chain asynchronous rest operations where the mutation may depend on
    /// the result of a previous operation. The optional process parameter enables callers to extract or act on key or
    /// entity identifiers as needed.</remarks>
    /// <param name="restGetter">A function that asynchronously retrieves the persisted entity to be used by the mutation.</param>
    /// <param name="groupId">The unique identifier of the group to which the entity belongs.</param>
    /// <param name="process">An optional action to perform with the retrieved entity's identifiers. If null, no additional processing is applied.</param>
    /// <param name="delaySeconds">The optional number of seconds to delay after reading key ID. Defaults to 0.</param>
    /// <returns>The current Workflow instance, enabling method chaining.</returns>
    public Workflow Add(
        Func<Task<PersistedEntity>> restGetter,
        Guid groupId,
        Action<TraceContext> process,
        int delaySeconds = 0)
    {
        // This overload passes Guid.Empty as the entity id, so the TraceContext handed to process
        // always carries an empty session id.
        var getKeyMutation = new RestGetKeyAndEntityIdMutation(restGetter, groupId, Guid.Empty, process, delaySeconds);
        _steps.Add(getKeyMutation);

        return this;
    }

    /// <summary>
    /// Adds a mutation that retrieves a key and entity identifier using the specified asynchronous getter function,
    /// group identifier, and entity identifier, and optionally processes the result.
    /// </summary>
    /// <remarks>Use this method to chain an additional mutation that depends on the successful retrieval of a key and
    /// entity identifier. If the optional process delegate is provided, it is invoked with the retrieved identifiers,
    /// allowing for further processing or side effects.</remarks>
    /// <param name="restGetter">A function that asynchronously retrieves a persisted entity used to obtain the key and entity identifier.</param>
    /// <param name="groupId">The unique identifier of the group to which the entity belongs.</param>
    /// <param name="entityId">The unique identifier of the entity for which the key is to be retrieved.</param>
    /// <param name="process">An optional delegate to process the retrieved key and entity identifiers. Can be null if no processing is needed.</param>
    /// <param name="delaySeconds">The optional number of seconds to delay after reading key ID. Defaults to 0.</param>
    /// <returns>The current Workflow instance, enabling method chaining.</returns>
    public Workflow Add(
        Func<Task<PersistedEntity>> restGetter,
        Guid groupId,
        Guid entityId,
        Action<TraceContext> process,
        int delaySeconds = 0)
    {
        // The entityId given here becomes the session id of the TraceContext passed to process.
        var getKeyMutation = new RestGetKeyAndEntityIdMutation(restGetter, groupId, entityId, process, delaySeconds);
        _steps.Add(getKeyMutation);

        return this;
    }


    /// <summary>
    /// Adds an asynchronous task to the collection of Rest operations to be executed.
    /// </summary>
    /// <param name="task">A function that asynchronously performs the rest operation. The function should return a Task representing
    /// the operation.</param>
    /// <param name="delaySeconds">The optional number of seconds to delay before the task runs. Defaults to 0.</param>
    /// <returns>The current instance of Workflow, allowing for method chaining.</returns>
    public Workflow Add(Func<Task> task, int delaySeconds = 0)
    {
        // In this overload the delay runs before the task. In the two getter overloads it runs
        // after the entity is read and processed.
        var mutation = new DelayedAction(task, delaySeconds);
        _steps.Add(mutation);

        return this;
    }
}
