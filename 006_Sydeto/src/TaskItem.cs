/// <summary>
/// One decoded entry of a packet decoder: its display text, the item GUID, the packet index, and
/// the record read.
/// </summary>
public class TaskItem
{
    public string Title { get; set; }

    public string Notes { get; set; }

    public string Owner { get; set; }

    public DeviceMessageBase Schedule { get; set; }
}
