/*
 * Holds a premise's id and name, and copies itself with a shallow memberwise copy.
 */
using System;

namespace JaldaTra.Application.Locks;

public class LockPremise(Guid id, string name) : ICloneable
{
    public Guid Id { get; set; } = id;
    public string Name { get; set; } = name;

    public object Clone()
    {
        // The shallow copy is enough, since a Guid is a value type and a string cannot be changed
        // in place.
        return MemberwiseClone();
    }
}
