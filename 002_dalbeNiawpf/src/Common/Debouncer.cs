namespace dalbeNia.wpf.Common;

/// <summary>
/// Runs only the last action handed in within the delay; each new call drops the one still
/// waiting. The action runs on the context the call was made from.
/// </summary>
public sealed class Debouncer(TimeSpan delay) : IDebouncer
{
    /// <summary>
    /// The delay of DebouncerFactory.Create(), for the user wizards that make their own.
    /// </summary>
    public Debouncer() : this(TimeSpan.FromMilliseconds(300))
    {
    }

    private readonly Lock _gate = new();
    private CancellationTokenSource? _pending;

    public void Debounce(Action action) =>
        _ = DebounceAsync(() =>
        {
            action();
            return Task.CompletedTask;
        });

    public async Task DebounceAsync(Func<Task> action)
    {
        CancellationTokenSource current = new();
        lock (_gate)
        {
            _pending?.Cancel();
            _pending = current;
        }

        try
        {
            await Task.Delay(delay, current.Token);
        }
        catch (OperationCanceledException)
        {
            return;
        }

        await action();
    }

    public void Dispose()
    {
        lock (_gate)
        {
            _pending?.Cancel();
            _pending = null;
        }
    }
}
