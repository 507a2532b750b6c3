/*
 * Holds a UTC start and end time and an offset stored in ticks.
 */
using System;

namespace Sydeto.P10if;

[Serializable]
public sealed class ciDaylightChange
{
    public DateTime StartTimeUTC;

    public DateTime EndTimeUTC;

    public long DeltaTicks;

    [NonSerialized]
    internal string displayName;

    public ciDaylightChange()
    {
        // By default the offset is one hour, which is 36,000,000,000 ticks.
        DeltaTicks = new TimeSpan(1, 0, 0).Ticks;
    }
}
