/*
 * Holds an id, a name and a list of NamedEntity items behind IDataEntity, with setters that let
 * the id and name change after construction.
 */
using JaldaTra.Application.Common;

public class EntityCollection : IDataEntity
{
    private readonly List<NamedEntity> _items;
    private Guid _Id;
    private string _Name;

    public EntityCollection(Guid Id_, string Name_, List<NamedEntity> Items_)
    {
        SetId(Id_);
        SetName(Name_);
        _items = Items_;
    }

    /// <summary>
    /// Returns the same list the constructor received, so changes made through it are shared with
    /// the caller's list.
    /// </summary>
    public List<NamedEntity> GetItems() => _items;

    public Guid Id => _Id;

    public void SetId(Guid Value)
    {
        _Id = Value;
    }

    public string Name => _Name;

    public void SetName(string Value)
    {
        _Name = Value;
    }
}
