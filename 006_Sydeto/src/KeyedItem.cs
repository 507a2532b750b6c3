/*
 * Stores the integer in characters 1 to 5 of a line as its value; its kind is Standard.
 */
using System;

public class KeyedItem : PortBase
{
    [NonSerialized]
    internal string text;

    public KeyedItem(string line)
        => SetLabel(line);

    public override PortKind GetKind()
        => PortKind.Standard;

    public override void SetLabel(string line)
        => SetValue(Convert.ToInt32(line.Substring(1, 5)));
}
