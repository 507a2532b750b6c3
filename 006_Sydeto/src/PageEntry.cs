/// <summary>
/// An entry of PageEntryList (RecordCache's slot records): five numbers read from the record and
/// the record text itself, which FilterByName matches through GetName(), as the other lists of
/// RecordCache match their last text field.
/// </summary>
public class PageEntry
{
	private readonly int id;
	private readonly int type;
	private readonly int group;
	private readonly int slot;
	private readonly int value;
	private readonly string name;

	public PageEntry(int id, int type, int group, int slot, int value, string name)
	{
		this.id = id;
		this.type = type;
		this.group = group;
		this.slot = slot;
		this.value = value;
		this.name = name;
	}

	public string GetName()
	{
		return name;
	}
}
