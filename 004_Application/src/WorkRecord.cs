/*
 * Stores one work item's identifier, label, work type and attempt count in mutable private fields,
 * each with a paired getter and setter.
 */
using System;
using JaldaTra.Shared.Locks;

public class WorkRecord(
    string eventName,
    Guid workItemId,
    WorkType workType,
    int sendIndex
    )
{
    /// <summary>
    /// These fields copy the primary-constructor parameters once at construction, so later setter
    /// calls change only the fields.
    /// </summary>
    private Guid workItemId = workItemId;
    private string? eventName = eventName;
    private WorkType workType = workType;
    private int sendIndex = sendIndex;

    public Guid GetWorkId() => workItemId;
    public void SetWorkId(Guid value) => workItemId = value;

    public string? GetLabel() => eventName;
    public void SetLabel(string? value) => eventName = value;

    public WorkType GetWorkKind() => workType;
    public void SetWorkKind(WorkType value) => workType = value;

    public int GetAttempts() => sendIndex;
    public void SetAttempts(int value) => sendIndex = value;

}
