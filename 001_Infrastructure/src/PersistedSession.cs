using System;

/// <summary>
/// Holds one private string marked NonSerialized, which runtime serialization skips.
/// </summary>
internal sealed class PersistedSession
{
    [NonSerialized]
    private string _value;
}
