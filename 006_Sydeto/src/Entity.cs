/*
 * Carries a title and four integer values on a DeviceMessageBase subclass; the setters store any
 * value with no range check.
 */
using System;

public class Entity : DeviceMessageBase
{
    private string _Title;
    public string Title { get => _Title; set => _Title = value; }

    private int _Rank;
    public int Rank { get => _Rank; set => _Rank = value; }

    private int _Count;
    public int Count { get => _Count; set => _Count = value; }

    private int _Weight;
    public int Weight { get => _Weight; set => _Weight = value; }

    private int _Priority;
    public int Priority { get => _Priority; set => _Priority = value; }

    /// <summary>
    /// Serializers that honor NonSerialized leave out Key.
    /// </summary>
    [NonSerialized]
    internal string Key;
}
