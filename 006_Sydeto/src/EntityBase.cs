/// <summary>
/// Common part of the parsed records (Record2 in RecordList): the record's index, its title and the
/// label that RecordList.FilterByLabel matches.
/// </summary>
public abstract class EntityBase
{
    private int id;

    private string title;

    private string label;

    public void SetId(int value)
    {
        id = value;
    }

    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string value)
    {
        title = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }
}
