/*
 * Holds a serializable optional count, session Guid and untyped object payload behind plain
 * properties.
 */
using System;

[Serializable]
public class ValueRecord
{
    /// <summary>
    /// Nullable, so an unset count stays null rather than zero.
    /// </summary>
    private int? _count;
    private Guid _sessionId;
    private object _payload;

    [NonSerialized]
    internal string comment;

    public int? Count
    {
        get => _count;
        set => _count = value;
    }

    public Guid SessionId
    {
        get => _sessionId;
        set => _sessionId = value;
    }

    public object Payload
    {
        get => _payload;
        set => _payload = value;
    }
}
