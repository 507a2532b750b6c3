using System;

/// <summary>
/// Event data that carries a <see cref="PageCache"/> entry as its message.
/// </summary>
public class MessageEventArgs : EventArgs
{
    private PageCache message;

    /// <summary>
    /// Tag must stay a field, because this attribute is allowed only on fields.
    /// </summary>
    [NonSerialized]
    internal string? Tag;

    public MessageEventArgs(PageCache message) => Message = message;

    public PageCache Message
    {
        get => message;
        set => message = value;
    }
}
