using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using JaldaTra.Application.Programming;
using JaldaTra.Domain.Common.Exceptions;

/// <summary>
/// The items of one programming action, kept until Process hands them all to the work the queue
/// was made with. A failure is reported through KeyClearingFailedEvent, and also thrown when
/// ThrowOnError is set.
/// </summary>
internal sealed class ProgramQueue<T>(Func<IReadOnlyList<T>, Task> work) : IProgramQueue<T>
{
    private readonly ConcurrentQueue<T> pending = new();

    public bool ThrowOnError { get; set; }

    public event EventHandler<ProgrammingException>? KeyClearingFailedEvent;

    public void Add(T item) => pending.Enqueue(item);

    public async Task Process()
    {
        var items = new List<T>();
        while (pending.TryDequeue(out var item))
        {
            items.Add(item);
        }

        // Nothing queued (or all of it cleared) reaches no device.
        if (items.Count == 0)
        {
            return;
        }

        try
        {
            await work(items);
        }
        catch (Exception exception)
        {
            KeyClearingFailedEvent?.Invoke(this, exception.ToProgrammingException());
            if (ThrowOnError)
            {
                throw;
            }
        }
    }

    /// <summary>Drops the items not yet processed.</summary>
    public void Clear() => pending.Clear();
}
