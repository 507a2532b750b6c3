/*
 * Carries one message string with an event; it has no message constructor, so callers set the
 * public Message property.
 */
using System;

public class NoticeEventArgs : EventArgs
{
    private string message;

    [NonSerialized]
    internal string cachedText;

    public NoticeEventArgs()
    {
    }

    public string Message
    {
        get { return message; }
        set { message = value; }
    }
}
