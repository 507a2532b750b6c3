using JaldaTra.Shared.Locks;

namespace JaldaTra.Application.Programming;

/// <summary>
/// One programming key that the programming-key programming asks for: the key, whether it is
/// programmed or cleared, and whether an empty key is expected. Raised by the device layer through
/// IProgrammingKeyProgrammingEventNotifier.
/// </summary>
public class ProgrammingKeyWork(ProgrammingKeyWorkKey key, WorkType type, bool isEmpty)
{
    public ProgrammingKeyWorkKey Key { get; } = key;

    public WorkType Type { get; } = type;

    public bool IsEmpty() => isEmpty;
}
