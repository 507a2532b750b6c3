/*
 * Records one transition between two relay states as an immutable value: the constructor sets
 * every property once, and none has a setter.
 */
using System;
using JaldaTra.Shared.Locks;

public class RelayTransition
{
    public RelayTransition(
        RelayState sourceState,
        Guid requestId,
        string label,
        int priority,
        RelayState targetState,
        Guid? ownerId)
    {
        SourceState = sourceState;
        RequestId = requestId;
        Label = label;
        Priority = priority;
        TargetState = targetState;
        OwnerId = ownerId;
    }

    public RelayState SourceState { get; }

    public Guid RequestId { get; }

    public string Label { get; }

    public int Priority { get; }

    public RelayState TargetState { get; }

    /// <summary>
    /// May be null, unlike RequestId, which is a plain Guid.
    /// </summary>
    public Guid? OwnerId { get; }
}
