using System;
using System.Collections.Generic;

/// <summary>
/// Represents a segment of a network module, with its owner and relay keys.
/// </summary>
public sealed class ModuleSegment
{
    private readonly Guid _guid;
    private readonly string _title;
    /// <summary>
    /// Owner and relay keys are the only members that can change after construction.
    /// </summary>
    private LinkedNetworkModule _owner;
    private readonly string _path;
    private readonly string _code;
    private List<DeviceRelayKey> _items;
    private readonly int _order;

    /// <summary>
    /// Constructs a ModuleSegment with the given settings.
    /// </summary>
    /// <param name="guid"></param>
    /// <param name="path"></param>
    /// <param name="title"></param>
    /// <param name="owner"></param>
    /// <param name="code"></param>
    /// <param name="items"></param>
    /// <param name="order"></param>
    public ModuleSegment(Guid guid, string path, string title, LinkedNetworkModule owner, string code, List<DeviceRelayKey> items, int order)
    {
        // Parameter order is guid, path, title; path and title are both strings, so passing them
        // swapped still compiles.
        _guid = guid;
        _title = title;
        _owner = owner;
        _path = path;
        _code = code;
        // The list passed in is kept by reference, not copied.
        _items = items;
        _order = order;
    }

    /// <summary>
    /// Gets the unique identifier of the segment.
    /// </summary>
    public Guid GetGuid()
    {
        return _guid;
    }

    /// <summary>
    /// Gets the title of the segment.
    /// </summary>
    public string GetTitle()
    {
        return _title;
    }

    /// <summary>
    /// Gets the owner of the segment.
    /// </summary>
    public LinkedNetworkModule GetOwner()
    {
        return _owner;
    }

    /// <summary>
    /// Sets the owner of the segment.
    /// </summary>
    public void SetOwner(LinkedNetworkModule owner)
    {
        _owner = owner;
    }

    /// <summary>
    /// Gets the path of the segment.
    /// </summary>
    public string GetPath()
    {
        return _path;
    }

    /// <summary>
    /// Gets the code of the segment.
    /// </summary>
    public string GetCode()
    {
        return _code;
    }

    /// <summary>
    /// Gets the relay keys of the segment.
    /// </summary>
    public List<DeviceRelayKey> GetItems()
    {
        return _items;
    }

    /// <summary>
    /// Sets the relay keys of the segment.
    /// </summary>
    public void SetItems(List<DeviceRelayKey> items)
    {
        // Replaces the list instance; a caller still holding the previous list from GetItems keeps
        // seeing the old one.
        _items = items;
    }

    /// <summary>
    /// Gets the order of the segment.
    /// </summary>
    public int GetOrder()
    {
        // Stored as given; nothing in this class sorts segments by it or checks it for uniqueness.
        return _order;
    }
}
