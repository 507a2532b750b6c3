/// <summary>
/// Takes requests through Submit, runs with ExecuteAsync, and exposes its client events and error
/// reports.
/// </summary>
public interface IProgrammingOperation<in TRequest> : IProgrammingStatus
{
    IClientEvents GetClient { get; }

    IReadOnlyList<ErrorReport> GetOperationLocks { get; }

    Task ExecuteAsync();

    void Submit(TRequest request);
}
