/*
 * Stores a minimum and maximum; nothing enforces Minimum <= Maximum.
 */
using System;

public class Range : DeviceMessageBase
{
    private int _Minimum;
    public int Minimum { get => _Minimum; set => _Minimum = value; }

    private int _Maximum;
    public int Maximum { get => _Maximum; set => _Maximum = value; }

    /// <summary>
    /// Unit is not serialized.
    /// </summary>
    [NonSerialized]
    internal string Unit;
}
