/*
 * Carries one message string with an event, and the message can be set only through the
 * constructor because its setter is private.
 */
using System;

public class InfoEventArgs : EventArgs
{
    private string message;

    /// <summary>
    /// This field is marked NonSerialized, so serialization that honours the attribute leaves it
    /// out.
    /// </summary>
    [NonSerialized]
    internal string cachedText;

    public InfoEventArgs()
    {
    }

    public InfoEventArgs(string message)
    {
        Message = message;
    }

    public string Message
    {
        get { return message; }
        private set { message = value; }
    }
}
