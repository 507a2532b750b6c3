/*
 * Holds a serializable record of width, height, a Guid code and a name, each behind a plain
 * get/set property with no checks.
 */
using System;

[Serializable]
public class ItemRecord
{
    private int _width;
    private int _height;
    private Guid _code;
    private string _name;

    /// <summary>
    /// NonSerialized, so note is not written when the record is serialized.
    /// </summary>
    [NonSerialized]
    internal string note;

    public int Width
    {
        get => _width;
        set => _width = value;
    }

    public int Height
    {
        get => _height;
        set => _height = value;
    }

    public Guid Code
    {
        get => _code;
        set => _code = value;
    }

    public string Name
    {
        get => _name;
        set => _name = value;
    }
}
