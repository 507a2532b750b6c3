using System;
using System.Threading;
using System.Threading.Tasks;

namespace JaldaTra.Application.Programming;

/// <summary>
/// Holds the latest value handed to Set for a programming queue and hands it on (Add, then
/// Process) once no newer value has come within the delay, or at once through Execute. With
/// DisableDebounce set, Set only stores the value and Execute alone hands it on.
/// </summary>
public sealed class Debouncer<T>(IProgramQueue<T> queue, TimeSpan delay)
{
    private readonly Lock _gate = new();
    private CancellationTokenSource? _pending;
    private T? _value;
    private bool _hasValue;

    public IProgramQueue<T> Object { get; } = queue;

    public bool DisableDebounce { get; set; }

    public void Set(T value)
    {
        CancellationTokenSource? current = null;
        lock (_gate)
        {
            _value = value;
            _hasValue = true;
            _pending?.Cancel();
            _pending = null;

            if (!DisableDebounce)
            {
                current = new CancellationTokenSource();
                _pending = current;
            }
        }

        if (current is not null)
            _ = ExecuteAfterDelayAsync(current.Token);
    }

    public async Task Execute()
    {
        T value;
        lock (_gate)
        {
            _pending?.Cancel();
            _pending = null;

            if (!_hasValue)
                return;

            value = _value!;
            _value = default;
            _hasValue = false;
        }

        Object.Add(value);
        await Object.Process();
    }

    private async Task ExecuteAfterDelayAsync(CancellationToken token)
    {
        try
        {
            await Task.Delay(delay, token);
        }
        catch (OperationCanceledException)
        {
            return;
        }

        await Execute();
    }
}
