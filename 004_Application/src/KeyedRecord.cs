/// <summary>
/// A record of an id, a name and a count, where the id and name can be reset through setters but
/// the count is fixed at construction.
/// </summary>
public class KeyedRecord
{
    private Guid _Id;
    private string _Name;
    private readonly int _Count;

    public KeyedRecord(Guid Id_, string Name_, int Count_)
    {
        SetId(Id_);
        SetName(Name_);
        _Count = Count_;
    }

    public Guid GetId() => _Id;

    public void SetId(Guid Value)
    {
        _Id = Value;
    }

    public string GetName() => _Name;

    public void SetName(string Value)
    {
        _Name = Value;
    }

    public int GetCount() => _Count;
}
