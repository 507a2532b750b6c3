/*
 * Holds a Guid id, an Owner toggle and a Target level, each settable only during object
 * initialization.
 */
using System;

public class SessionState
{
    public Guid Id { get; init; }

    public Toggle Owner { get; init; }

    public Level Target { get; init; }
}
