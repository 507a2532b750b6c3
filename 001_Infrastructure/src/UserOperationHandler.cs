/*
 * Handles each queued ProgrammingRequest by building a fixed list of four steps: waiting,
 * programming, deleting the key for the user, and waiting for status. A failure is not rethrown;
 * it is recorded as an ErrorReport in results.
 */
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Users;

internal class UserOperationHandler(IDeviceSession ssmidFactory, IUsersProvider usersProvider, IClientEvents eventsHandler) : QueueProcessor<ProgrammingRequest>(eventsHandler)
{
    private readonly IDeviceSession _ssmidFactory = ssmidFactory;
    private readonly IUsersProvider _usersProvider = usersProvider;

    protected override Task HandleFailureAsync(ProgrammingRequest context, Exception ex)
    {
        // The report carries the key name and request id, with any exception turned into a
        // ProgrammingException first.
        results.Add(ErrorReport.CreateFromException(context.Key.Name, context.Id, ex.ToProgrammingException()));

        return Task.CompletedTask;
    }

    protected override IEnumerable<IConnectionChecker> CreateSteps(ProgrammingRequest context)
    {
        // Only the delete step also gets the users provider.
        return new List<IConnectionChecker>
        {
            new ProgrammingWaiter(context, _ssmidFactory, Context(), false),
            new ProgrammingRunner(context, _ssmidFactory, Context(), false),
            new ProgrammingKeyDeleteStep(context, _ssmidFactory, _usersProvider, Context()),
            new StatusWaiter(context, _ssmidFactory, Context())
        };
    }

    protected override string DescribeItem(ProgrammingRequest context)
    {
        // Only a null key name falls back to the id; an empty one is returned as is.
        return context.Key.Name ?? context.Id.ToString();
    }

    /// <summary>
    /// Always the request id, so never null here.
    /// </summary>
    protected override Guid? GetItemId(ProgrammingRequest context)
    {
        return context.Id;
    }
}
