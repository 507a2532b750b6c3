/*
 * Queues items and works through them one at a time on a background task, running each item's
 * connection-check steps and recording one ErrorReport per item. ProcessQueueAsync resets the
 * shared cancellation source and IsRunning around ProcessAsync. A ProgrammingFinished event from
 * the context sets cancelRequested and cancels the token, so ProcessAsync records a transient
 * report for the current item and moves on with a fresh token. Any other cancellation ends the run
 * and leaves the remaining items queued. Items must be enqueued before ProcessQueueAsync is
 * called.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;

public abstract partial class QueueProcessor<T> :
    ObservableObject, IProgrammingOperation<T>, IProgrammingStatus
{
    protected readonly List<ErrorReport> results = [];
    protected readonly ConcurrentQueue<T> pending = new();
    [ObservableProperty]
    private bool isRunning;
    protected CancellationTokenSource cancellation = new();
    private bool cancelRequested;
    private IClientEvents context;

    protected QueueProcessor(
        IClientEvents context)
    {
        SetContext(context);
        // Raising ProgrammingFinished skips only the item in progress, because ProcessAsync reads
        // cancelRequested to tell this cancel apart from one that should stop the run.
        Context().ProgrammingFinished += OnCancelRequested;
    }

    private void OnCancelRequested(
        object? sender,
        EventArgs args)
    {
        cancelRequested = true;
        // The null check is needed because Shutdown sets cancellation to null.
        cancellation?.Cancel();
    }

    public IClientEvents Context() => context;

    protected void SetContext(
        IClientEvents value)
    {
        context = value;
    }

    public IReadOnlyList<ErrorReport> GetResults()
    {
        return results;
    }

    IClientEvents IProgrammingOperation<T>.GetClient => Context();

    IReadOnlyList<ErrorReport> IProgrammingOperation<T>.GetOperationLocks => GetResults();

    Task IProgrammingOperation<T>.ExecuteAsync() => ProcessQueueAsync();

    void IProgrammingOperation<T>.Submit(T request) => Enqueue(request);

    bool IProgrammingStatus.IsProgrammingInProgress { get => IsRunning; set => IsRunning = value; }

    void IProgrammingStatus.CancelProgramming() => Shutdown();

    protected static async Task RunStepsAsync(
        IEnumerable<IConnectionChecker> steps,
        CancellationToken token)
    {
        foreach (var step in steps)
        {
            // The first step that returns false skips the rest, but the item still gets an empty
            // report as a success.
            if (!await step.CheckAsync(token))
            {
                break;
            }
        }
    }

    /// <summary>
    /// The old source is cancelled before it is replaced, so work still observing its token stops
    /// too.
    /// </summary>
    protected void ResetCancellation()
    {
        if (cancellation is null)
        {
            cancellation = new CancellationTokenSource();
        }
        else
        {
            cancellation.Cancel();
            cancellation.Dispose();
            cancellation = new CancellationTokenSource();
        }
    }

    protected abstract Task HandleFailureAsync(
        T item,
        Exception exception);

    public virtual async Task ProcessQueueAsync()
    {
        if (!pending.IsEmpty)
        {
            IsRunning = true;
            cancelRequested = false;
            ResetCancellation();
            await ProcessAsync(cancellation.Token);
            IsRunning = false;
        }

        // This is raised even when the queue was empty and nothing ran.
        Context().OnProgrammingCancelled();
    }

    public virtual void Enqueue(
        T item)
    {
        pending.Enqueue(item);
    }

    public virtual void Shutdown()
    {
        if (cancellation is not null)
        {
            cancellation.Cancel();
            cancellation.Dispose();
            // This stays null until the next ProcessQueueAsync calls ResetCancellation.
            cancellation = null!;
        }

        pending.Clear();
        results.Clear();
        IsRunning = false;
    }

    protected virtual IEnumerable<IConnectionChecker> CreateSteps(
        T item)
    {
        return Array.Empty<IConnectionChecker>();
    }

    protected virtual string DescribeItem(
        T item)
    {
        // Boxing lets a null item of any T be tested, and a null ToString result becomes an empty
        // string.
        var obj = (object?)item;
        var str = obj != null ? obj.ToString() : null;
        return str ?? string.Empty;
    }

    protected virtual Guid? GetItemId(
        T item)
    {
        return default(Guid?);
    }

    protected async Task ProcessAsync(
        CancellationToken token)
    {
        // Reports line up with the items dequeued in this run, in dequeue order.
        results.Clear();
        await Task.Run(async () =>
        {
            while (!pending.IsEmpty)
            {
                if (!pending.TryDequeue(out var item))
                {
                    continue;
                }

                try
                {
                    // Clearing the flag per item means only a ProgrammingFinished raised during
                    // this item counts.
                    cancelRequested = false;
                    Context().OnKeyProgrammingStarted();
                    await RunStepsAsync(CreateSteps(item), token);
                    results.Add(ErrorReport.Empty());
                }
                catch (OperationCanceledException)
                {
                    // A cancel that did not come from ProgrammingFinished stops the loop and adds
                    // no report for this item.
                    if (!cancelRequested)
                    {
                        break;
                    }

                    results.Add(ErrorReport.CreateTransient(DescribeItem(item), GetItemId(item)));
                    cancelRequested = false;
                    ResetCancellation();
                    // Without the fresh token, every later item would be cancelled at once.
                    token = cancellation.Token;
                }
                catch (Exception exception)
                {
                    // No report is added here, so results has fewer entries than the items
                    // processed.
                    await HandleFailureAsync(item, exception);
                }
            }
        }, token);
    }
}
