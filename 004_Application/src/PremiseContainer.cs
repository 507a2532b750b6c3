/*
 * Holds the given lock list itself, not a copy; the property has no setter.
 */
using System.Collections.Generic;

public class PremiseContainer
{
    public PremiseContainer(List<LockWithAccessTimes> items)
    {
        Items = items;
    }

    public List<LockWithAccessTimes> Items { get; }
}
