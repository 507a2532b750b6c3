/*
 * Holds a position, label and summary for a DeviceMessageBase message through simple get/set
 * properties.
 */
using System;

public class Note : DeviceMessageBase
{
    private int _Position;
    public int Position { get => _Position; set => _Position = value; }

    private string _Label;
    public string Label { get => _Label; set => _Label = value; }

    private string _Summary;
    public string Summary { get => _Summary; set => _Summary = value; }

    /// <summary>
    /// Serializers that honor the attribute skip Tag.
    /// </summary>
    [NonSerialized]
    internal string Tag;
}
