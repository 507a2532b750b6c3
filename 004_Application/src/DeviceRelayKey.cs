/*
 * Immutable relay key description with value equality. Two keys are equal when Id, RelayMode,
 * IsForced, Label, Code and Key all match. Note and Icon are left out, so keys that differ only
 * there count as the same. The hash uses the same six fields, so equal keys land together in sets
 * and dictionaries.
 */
using System;
using JaldaTra.Shared.Locks;
using JaldaTra.Shared.Premises;

public sealed class DeviceRelayKey : IEquatable<DeviceRelayKey>
{
    /// <summary>
    /// When callers omit them, relayMode is the enum's zero value and isForced is false.
    /// </summary>
    public DeviceRelayKey(
        int id,
        string label,
        string code,
        Guid key,
        PremiseIcon? icon,
        string note,
        RelayMode relayMode = default,
        bool isForced = false)
    {
        Id = id;
        RelayMode = relayMode;
        IsForced = isForced;
        Label = label;
        Code = code;
        Key = key;
        Note = note;
        Icon = icon;
    }

    public int Id { get; }

    public RelayMode RelayMode { get; }

    public bool IsForced { get; }

    public string Label { get; }

    public string Code { get; }

    public Guid Key { get; }

    public string Note { get; }

    public PremiseIcon? Icon { get; }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        var other = obj as DeviceRelayKey;
        if (other == null)
        {
            return false;
        }

        return Equals(other);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Id, RelayMode, IsForced, Label, Code, Key);
    }

    public bool Equals(DeviceRelayKey other)
    {
        if (other == null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Label and Code use string ==, which is ordinal and case-sensitive, and two null strings
        // compare equal.
        return Id == other.Id
            && RelayMode == other.RelayMode
            && IsForced == other.IsForced
            && Label == other.Label
            && Code == other.Code
            && Key.Equals(other.Key);
    }
}
