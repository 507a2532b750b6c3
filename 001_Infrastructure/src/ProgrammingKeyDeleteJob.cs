/*
 * Builds, for each queued programming request, the ordered list of connection-checking steps that
 * the base queue processor runs, and turns a failed request into an error report. Every request
 * starts with a waiter and a runner. A registration step follows only for keys without a serial
 * number, then the key service step. The list ends with a wait for an event when the request is
 * enabled, or a wait for a status otherwise.
 */
using JaldaTra.Domain.Common.Exceptions;
using JaldaTra.Domain.Users;

internal class ProgrammingKeyDeleteJob : QueueProcessor<ProgrammingRequest>
{
    private readonly IDeviceSession appContext;
    private readonly IProgrammingKeyService keyLinksProvider;
    private readonly IUsersProvider usersProvider;
    private readonly GuidFactory guidFactory;
    public ProgrammingKeyDeleteJob(IDeviceSession appContext, IProgrammingKeyService keyLinksProvider,
        IUsersProvider usersProvider,
        GuidFactory guidFactory,
        IClientEvents eventSource) : base(eventSource)
    {
        this.appContext = appContext;
        this.keyLinksProvider = keyLinksProvider;
        this.usersProvider = usersProvider;
        this.guidFactory = guidFactory;
    }

    protected override Task HandleFailureAsync(ProgrammingRequest request, Exception exception)
    {
        // The failure is not rethrown; it is recorded in the inherited results list under the
        // key's name and id.
        results.Add(ErrorReport.CreateFromException(request.Key.Name, request.Key.Id, exception.ToProgrammingException()));
        return Task.CompletedTask;
    }

    protected override IEnumerable<IConnectionChecker> CreateSteps(ProgrammingRequest request)
    {
        List<IConnectionChecker> tasks = new List<IConnectionChecker>
        {
            new ProgrammingWaiter(request, appContext, Context(), false),
            new ProgrammingRunner(request, appContext, Context(), false)
        };

        // A serial number of zero adds a registration step, placed ahead of the key service step
        // in the list.
        if (request.Key.SerialNumber == 0)
        {
            tasks.Add(new KeyRegistrationJob(request, appContext, keyLinksProvider));
        }

        tasks.Add(new ProgrammingKeyService(request, appContext, usersProvider, guidFactory, Context()));

        if (request.IsEnabled)
        {
            tasks.Add(new EventWaiter(request, appContext, Context()));
        }
        else
        {
            tasks.Add(new StatusWaiter(request, appContext, Context()));
        }

        return tasks;
    }

    /// <summary>
    /// Falls back to the request id when the key has no name.
    /// </summary>
    protected override string DescribeItem(ProgrammingRequest request) => request.Key.Name ?? request.Id.ToString();
    protected override Guid? GetItemId(ProgrammingRequest request) => request.Key.Id;
}
