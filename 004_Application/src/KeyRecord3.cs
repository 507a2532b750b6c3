/*
 * Holds a serializable key record: Id and OwnerId are fixed by the constructor and read-only,
 * while the other fields are settable without validation.
 */
using System;
using JaldaTra.Shared.Keys;

[Serializable]
public class KeyRecord3
{
    /// <summary>
    /// Readonly and set only in the constructor; like _ownerId it has no setter, so it keeps its
    /// construction value.
    /// </summary>
    private readonly int _id;
    private string _title;
    private string _description;
    private Guid _token;
    private int _rank;
    private KeyType _keyType;
    private string _label;
    private string _path;
    private readonly Guid _ownerId;

    /// <summary>
    /// NonSerialized, so remark is not written when the record is serialized.
    /// </summary>
    [NonSerialized]
    internal string remark;

    /// <summary>
    /// The only constructor, so every instance needs an id and an owner; the other fields start at
    /// their defaults, such as null strings and zero rank.
    /// </summary>
    public KeyRecord3(int id, Guid ownerId)
    {
        _id = id;
        _ownerId = ownerId;
    }

    public int Id => _id;

    public string Title
    {
        get => _title;
        set => _title = value;
    }

    public string Description
    {
        get => _description;
        set => _description = value;
    }

    public Guid Token
    {
        get => _token;
        set => _token = value;
    }

    public int Rank
    {
        get => _rank;
        set => _rank = value;
    }

    public KeyType KeyType
    {
        get => _keyType;
        set => _keyType = value;
    }

    public string Label
    {
        get => _label;
        set => _label = value;
    }

    public string Path
    {
        get => _path;
        set => _path = value;
    }

    public Guid OwnerId => _ownerId;
}
