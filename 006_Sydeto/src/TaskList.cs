using System.Collections.Generic;

/// <summary>
/// Base of the packet decoders: a decoder reads a device frame into Items, one entry per counter
/// or record, through LoadItems.
/// </summary>
public abstract class TaskList
{
    public List<TaskItem> Items { get; } = new List<TaskItem>();

    protected abstract IEnumerable<TaskItem> LoadItems(string data);
}
