using System;
using System.Threading.Tasks;
using JaldaTra.Domain.Common.Exceptions;

namespace JaldaTra.Application.Programming;

/// <summary>
/// A programming queue whatever its items; ThrowOnError makes Process hand a failure on to its
/// caller instead of only reporting it.
/// </summary>
public interface IProgramQueue
{
    bool ThrowOnError { get; set; }
}

/// <summary>
/// The items of one programming action, added and then worked through by Process. Declared for
/// the clear-locks and clear-key dialogs; implemented by 001's ProgramQueue.
/// </summary>
public interface IProgramQueue<in T> : IProgramQueue
{
    event EventHandler<ProgrammingException>? KeyClearingFailedEvent;

    void Add(T item);

    Task Process();
}
