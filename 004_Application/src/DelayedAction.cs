using JaldaTra.Domain.Common.Exceptions;
using System;
using System.Threading.Tasks;

/// <summary>
/// Provides a mutation that delays execution for a specified number of seconds
/// before invoking an asynchronous operation.
/// </summary>
/// <remarks>The delay is applied each time the mutation is invoked, allowing you to add a timed pause
/// before the wrapped operation. This can be useful for scenarios such as rate limiting, retry attempts with delay,
/// or simulating asynchronous waits. The class is immutable and thread-safe.</remarks>
public class DelayedAction : IExecutableItem
{
    private readonly Func<Task> _asyncNext;
    private readonly int _delaySeconds;

    public DelayedAction(Func<Task> asyncNext, int delaySeconds = 0)
    {
        _asyncNext = asyncNext;
        _delaySeconds = delaySeconds;
    }

    public virtual async Task<ErrorReport> ExecuteTask()
    {
        // Only these three exception types become reports; any other exception propagates to the
        // caller.
        try
        {
            // The delay is whole seconds, e.g. 3 becomes 3000 ms; zero or negative values skip the
            // wait.
            if (_delaySeconds > 0)
                await Task.Delay(_delaySeconds * 1000);

            await _asyncNext();

            return ErrorReport.Empty();
        }
        catch (IxneZoRestException restEx)
        {
            return ErrorReport.FromRestException(restEx);
        }
        catch (ProgrammingSkippedException)
        {
            // A skipped programming step yields a transient report with an empty message and no
            // item id.
            return ErrorReport.CreateTransient(string.Empty, null);
        }
        catch (ProgrammingException pEx)
        {
            return ErrorReport.Create("Key programming error", pEx.ItemId, pEx.Message);
        }
    }
}
